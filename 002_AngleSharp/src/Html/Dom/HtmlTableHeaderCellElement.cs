/*
 * Reflects the th element's scope attribute, read as a keyword through GetKeyword from row, col,
 * rowgroup and colgroup and written as the given string.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The th element.
/// </summary>
sealed class HtmlTableHeaderCellElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlTableCellElement(owner, localName, prefix, flags), IHtmlTableHeaderCellElement
{
    public String? Scope { get => GetKeyword("scope", "", "", "row", "col", "rowgroup", "colgroup"); set => SetString("scope", value); }
}
