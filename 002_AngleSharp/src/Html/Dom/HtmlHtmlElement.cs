/*
 * Represents the html root element, adding only a manifest property that is read through GetUrl
 * and written back as a plain string.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The html element.
/// </summary>
sealed class HtmlHtmlElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlHtmlElement
{
    public String? Manifest { get => GetUrl("manifest"); set => SetString("manifest", value); }
}
