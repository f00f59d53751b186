/*
 * Reflects the embed element's src, type, width and height attributes as strings, with src
 * resolved against the base address.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The embed element.
/// </summary>
sealed class HtmlEmbedElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlEmbedElement
{
    /// <summary>
    /// If resolving against the base address gives an invalid URL, the raw src text is returned
    /// instead.
    /// </summary>
    public String? Source { get => GetUrl("src"); set => SetString("src", value); }
    public String? Type { get => GetString("type"); set => SetString("type", value); }
    /// <summary>
    /// Width and height stay text and are not parsed as numbers.
    /// </summary>
    public String? DisplayWidth { get => GetString("width"); set => SetString("width", value); }
    public String? DisplayHeight { get => GetString("height"); set => SetString("height", value); }
}
