/*
 * Maps the li element's value attribute to a nullable integer, parsed by ParseInteger and written
 * back in the invariant culture, with null passed through to SetString.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;
using System.Globalization;

/// <summary>
/// The li element.
/// </summary>
sealed class HtmlListItemElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlListItemElement
{
    public Int32? Value { get => ParseInteger(GetAttribute("value")); set => SetString("value", value?.ToString(CultureInfo.InvariantCulture)); }
}
