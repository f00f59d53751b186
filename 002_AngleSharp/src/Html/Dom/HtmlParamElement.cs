/*
 * Reflects the param element's name and value attributes as strings, each read with GetString and
 * written with SetString.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The param element.
/// </summary>
sealed class HtmlParamElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlParamElement
{
    public String? Name { get => GetString("name"); set => SetString("name", value); }
    public String? Value { get => GetString("value"); set => SetString("value", value); }
}
