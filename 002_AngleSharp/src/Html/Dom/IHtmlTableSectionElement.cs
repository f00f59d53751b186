namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// The thead, tbody or tfoot element.
/// </summary>
[DomName("HTMLTableSectionElement")]
public interface IHtmlTableSectionElement : IHtmlElement
{
    /// <summary>
    /// Gets the visible height in lines.
    /// </summary>
    [DomName("rows")]
    [DomSameObject]
    IHtmlCollection<IHtmlTableRowElement> Rows { get; }

    /// <summary>
    /// Inserts a row at the given index, or at the end for -1.
    /// </summary>
    [DomName("insertRow")]
    IHtmlTableRowElement InsertRowAt(Int32 index = -1);

    /// <summary>
    /// Removes the row at the given index.
    /// </summary>
    [DomName("deleteRow")]
    void RemoveRowAt(Int32 index);
}
