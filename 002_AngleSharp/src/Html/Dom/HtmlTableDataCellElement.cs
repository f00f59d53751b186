namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The td element.
/// </summary>
sealed class HtmlTableDataCellElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlTableCellElement(owner, localName, prefix, flags), IHtmlTableDataCellElement;
