namespace AngleSharp.Media.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// A video track of a media element.
/// </summary>
[DomName("VideoTrack")]
public interface IVideoTrack
{
    /// <summary>
    /// Gets the ID.
    /// </summary>
    [DomName("id")]
    String Id { get; }

    /// <summary>
    /// Gets the kind.
    /// </summary>
    [DomName("kind")]
    String Kind { get; }

    /// <summary>
    /// Gets the label.
    /// </summary>
    [DomName("label")]
    String Label { get; }

    /// <summary>
    /// Gets the language.
    /// </summary>
    [DomName("language")]
    String Language { get; }

    /// <summary>
    /// Gets or sets the selected flag.
    /// </summary>
    [DomName("selected")]
    Boolean IsSelected { get; set; }
}
