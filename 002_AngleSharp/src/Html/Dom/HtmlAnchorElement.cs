/*
 * Exposes the text of an a element as a string; all its link members come from
 * HtmlHyperlinkElement.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The a element.
/// </summary>
sealed class HtmlAnchorElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlHyperlinkElement(owner, localName, prefix, flags), IHtmlAnchorElement
{
    /// <summary>
    /// A null TextContent gives an empty string, so Text is never null.
    /// </summary>
    public String Text => TextContent ?? String.Empty;
}
