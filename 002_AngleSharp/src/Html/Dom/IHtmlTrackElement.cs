namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Media.Dom;
using System;

/// <summary>
/// The track element.
/// </summary>
[DomName("HTMLTrackElement")]
public interface IHtmlTrackElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the kind.
    /// </summary>
    [DomName("kind")]
    String? Kind { get; set; }

    /// <summary>
    /// Gets or sets the address of the resource.
    /// </summary>
    [DomName("src")]
    String? Source { get; set; }

    /// <summary>
    /// Gets or sets the language of the track.
    /// </summary>
    [DomName("srclang")]
    String? SourceLanguage { get; set; }

    /// <summary>
    /// Gets or sets the label.
    /// </summary>
    [DomName("label")]
    String? Label { get; set; }

    /// <summary>
    /// Gets or sets the default flag.
    /// </summary>
    [DomName("default")]
    Boolean IsDefault { get; set; }

    /// <summary>
    /// Gets the ready state.
    /// </summary>
    [DomName("readyState")]
    TrackReadyState ReadyState { get; }

    /// <summary>
    /// Gets the track.
    /// </summary>
    [DomName("track")]
    ITextTrack? Track { get; }
}
