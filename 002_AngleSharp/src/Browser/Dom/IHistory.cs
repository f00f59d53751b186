namespace AngleSharp.Browser.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The session history of a window.
/// </summary>
[DomName("History")]
public interface IHistory
{
    /// <summary>
    /// Gets the number of entries.
    /// </summary>
    [DomName("length")]
    Int32 Length { get; }

    /// <summary>
    /// Gets the state.
    /// </summary>
    [DomName("state")]
    Object? State { get; }

    /// <summary>
    /// Moves by delta entries in the history.
    /// </summary>
    [DomName("go")]
    void Go(Int32 delta = 0);

    /// <summary>
    /// Moves one entry back.
    /// </summary>
    [DomName("back")]
    void Back();

    /// <summary>
    /// Moves one entry forward.
    /// </summary>
    [DomName("forward")]
    void Forward();

    /// <summary>
    /// Adds an entry with the given state.
    /// </summary>
    [DomName("pushState")]
    void PushState(Object? data, String title, String? url = null);

    /// <summary>
    /// Replaces the current entry with the given state.
    /// </summary>
    [DomName("replaceState")]
    void ReplaceState(Object? data, String title, String? url = null);
}
