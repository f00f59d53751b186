/*
 * Reflects the alt, coords and shape content attributes of an area element; its link members come
 * from HtmlHyperlinkElement.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The area element.
/// </summary>
sealed class HtmlAreaElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlHyperlinkElement(owner, localName, prefix, flags), IHtmlAreaElement
{
    /// <summary>
    /// Reading and writing go straight to the alt attribute; no value is stored on the element
    /// itself.
    /// </summary>
    public String? AlternativeText { get => GetString("alt"); set => SetString("alt", value); }
    public String? Coordinates { get => GetString("coords"); set => SetString("coords", value); }
    public String? Shape { get => GetString("shape"); set => SetString("shape", value); }
}
