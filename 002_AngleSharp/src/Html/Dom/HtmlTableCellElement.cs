/*
 * Gives td and th cells their span attributes with upper limits, their headers token list, and
 * their position in the row.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;
using System.Linq;

/// <summary>
/// The base of the td and th elements.
/// </summary>
abstract class HtmlTableCellElement(Document owner, String localName, String? prefix, NodeFlags flags)
    : HtmlElement(owner, localName, prefix, flags), IHtmlTableCellElement
{
    private TokenList? _headers;

    /// <summary>
    /// Capped at 1000, so colspan 5000 reads as 1000; RowSpan below is capped at 65534.
    /// </summary>
    public Int32 ColumnSpan { get => Math.Min(GetInteger("colspan", 1, 1), 1000); set => SetInteger("colspan", value); }
    public Int32 RowSpan { get => Math.Min(GetInteger("rowspan", 1, 0), 65534); set => SetInteger("rowspan", value); }
    public ISettableTokenList Headers => _headers ??= new TokenList(this, "headers");
    /// <summary>
    /// The result is -1 when the parent is not a tr.
    /// </summary>
    public Int32 Index => Parent is HtmlTableRowElement row ? row.Cells.ToList().IndexOf(this) : -1;
}
