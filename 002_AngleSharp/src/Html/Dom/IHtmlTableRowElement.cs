namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// The tr element.
/// </summary>
[DomName("HTMLTableRowElement")]
public interface IHtmlTableRowElement : IHtmlElement
{
    /// <summary>
    /// Gets the index of the row in the table.
    /// </summary>
    [DomName("rowIndex")]
    Int32 Index { get; }

    /// <summary>
    /// Gets the index of the row in its section.
    /// </summary>
    [DomName("sectionRowIndex")]
    Int32 IndexInSection { get; }

    /// <summary>
    /// Gets the cells.
    /// </summary>
    [DomName("cells")]
    [DomSameObject]
    IHtmlCollection<IHtmlTableCellElement> Cells { get; }

    /// <summary>
    /// Inserts a cell of the given kind at the given index, or at the end for -1.
    /// </summary>
    [DomName("insertCell")]
    IHtmlTableCellElement InsertCellAt(Int32 index = -1, TableCellKind tableCellKind = TableCellKind.Td);

    /// <summary>
    /// Removes the cell at the given index.
    /// </summary>
    [DomName("deleteCell")]
    void RemoveCellAt(Int32 index);
}
