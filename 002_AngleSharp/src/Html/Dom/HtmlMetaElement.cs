/*
 * Reflects the meta element's name, http-equiv, charset and content attributes as strings, read
 * with GetString and written with SetString; the http-equiv attribute is exposed as
 * HttpEquivalent.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The meta element.
/// </summary>
sealed class HtmlMetaElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlMetaElement
{
    public String? Name { get => GetString("name"); set => SetString("name", value); }
    public String? HttpEquivalent { get => GetString("http-equiv"); set => SetString("http-equiv", value); }
    public String? Charset { get => GetString("charset"); set => SetString("charset", value); }
    public String? Content { get => GetString("content"); set => SetString("content", value); }
}
