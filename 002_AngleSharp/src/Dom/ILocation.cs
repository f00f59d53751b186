namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The address of a window's document.
/// </summary>
[DomName("Location")]
public interface ILocation : IUrlUtilities
{
    /// <summary>
    /// Navigates to the given address.
    /// </summary>
    [DomName("assign")]
    void Assign(String url);

    /// <summary>
    /// Navigates to the given address without a history entry.
    /// </summary>
    [DomName("replace")]
    void Replace(String url);

    /// <summary>
    /// Reloads the document.
    /// </summary>
    [DomName("reload")]
    void Reload();
}
