namespace AngleSharp.Media.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// An audio track of a media element.
/// </summary>
[DomName("AudioTrack")]
public interface IAudioTrack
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
    /// Gets or sets the enabled flag.
    /// </summary>
    [DomName("enabled")]
    Boolean IsEnabled { get; set; }
}
