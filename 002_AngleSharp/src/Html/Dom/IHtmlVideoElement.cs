namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The video element.
/// </summary>
[DomName("HTMLVideoElement")]
public interface IHtmlVideoElement : IHtmlMediaElement
{
    /// <summary>
    /// Gets or sets the width.
    /// </summary>
    [DomName("width")]
    Int32 DisplayWidth { get; set; }

    /// <summary>
    /// Gets or sets the height.
    /// </summary>
    [DomName("height")]
    Int32 DisplayHeight { get; set; }

    /// <summary>
    /// Gets the intrinsic width of the video.
    /// </summary>
    [DomName("videoWidth")]
    Int32 OriginalWidth { get; }

    /// <summary>
    /// Gets the intrinsic height of the video.
    /// </summary>
    [DomName("videoHeight")]
    Int32 OriginalHeight { get; }

    /// <summary>
    /// Gets or sets the address of the poster image.
    /// </summary>
    [DomName("poster")]
    String? Poster { get; set; }
}
