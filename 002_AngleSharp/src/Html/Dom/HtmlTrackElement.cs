/*
 * Maps the track element's attributes to properties: kind as a keyword, src as a URL, and srclang,
 * label and default as string or flag attributes.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The track element; its text track is a stand-in.
/// </summary>
sealed partial class HtmlTrackElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlTrackElement
{
    /// <summary>
    /// Passes subtitles and metadata ahead of the five allowed keywords, the HTML defaults for a
    /// missing and an invalid kind.
    /// </summary>
    public String? Kind { get => GetKeyword("kind", "subtitles", "metadata", "subtitles", "captions", "descriptions", "chapters", "metadata"); set => SetString("kind", value); }
    /// <summary>
    /// Read through the URL helper, but written back as the given string.
    /// </summary>
    public String? Source { get => GetUrl("src"); set => SetString("src", value); }
    public String? SourceLanguage { get => GetString("srclang"); set => SetString("srclang", value); }
    public String? Label { get => GetString("label"); set => SetString("label", value); }
    public Boolean IsDefault { get => HasAttribute("default"); set => SetBooleanAttribute("default", value); }
}
