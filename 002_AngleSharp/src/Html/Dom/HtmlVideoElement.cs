/*
 * Adds the video element's display size and poster address on top of the media element base, each
 * read from and written to its attribute.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The video element.
/// </summary>
sealed partial class HtmlVideoElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlMediaElement(owner, localName, prefix, flags), IHtmlVideoElement
{
    public Int32 DisplayWidth { get => GetInteger("width", 0, 0); set => SetInteger("width", value); }
    public Int32 DisplayHeight { get => GetInteger("height", 0, 0); set => SetInteger("height", value); }
    /// <summary>
    /// Read as a URL, written as given.
    /// </summary>
    public String? Poster { get => GetUrl("poster"); set => SetString("poster", value); }
}
