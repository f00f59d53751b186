/*
 * Reflects the cite attribute of q and blockquote, read as a URL through GetUrl and written back
 * as the given string.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The q and blockquote elements.
/// </summary>
sealed class HtmlQuoteElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlQuoteElement
{
    public String? Citation { get => GetUrl("cite"); set => SetString("cite", value); }
}
