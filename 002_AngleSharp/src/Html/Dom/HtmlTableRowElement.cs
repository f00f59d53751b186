/*
 * Reflects a tr element's cells and its position, and inserts and removes cells; index lookup and
 * removal use the shared ItemAt and RemoveItemAt helpers of the section element.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;
using System.Linq;

/// <summary>
/// The tr element: its cells and its places in the table and in its section.
/// </summary>
sealed class HtmlTableRowElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlTableRowElement
{
    private HtmlCollection<IHtmlTableCellElement>? _cells;

    /// <summary>
    /// Looks for the table as the parent, or as the grandparent through a section; the result is -1
    /// outside a table.
    /// </summary>
    public Int32 Index => (Parent as HtmlTableElement ?? Parent?.Parent as HtmlTableElement)?.Rows.ToList().IndexOf(this) ?? -1;

    /// <summary>
    /// Directly inside a table, the position is taken among all of the table's rows.
    /// </summary>
    public Int32 IndexInSection => Parent switch
    {
        HtmlTableElement table => table.Rows.ToList().IndexOf(this),
        HtmlTableSectionElement section => section.Rows.ToList().IndexOf(this),
        _ => -1,
    };

    /// <summary>
    /// The collection is created once and built from the direct td and th children.
    /// </summary>
    public IHtmlCollection<IHtmlTableCellElement> Cells => _cells ??= new(() => ChildNodes.OfType<HtmlTableCellElement>());

    public IHtmlTableCellElement InsertCellAt(Int32 index = -1, TableCellKind tableCellKind = TableCellKind.Td)
    {
        // TableCellKind.Th gives a th, and any other kind gives a td.
        var cell = Create<HtmlTableCellElement>(tableCellKind == TableCellKind.Th ? "th" : "td");
        InsertBefore(cell, HtmlTableSectionElement.ItemAt(Cells, index));
        return cell;
    }

    public void RemoveCellAt(Int32 index) => HtmlTableSectionElement.RemoveItemAt(Cells, index);
}
