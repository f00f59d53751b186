namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// A td or th element.
/// </summary>
[DomName("HTMLTableCellElement")]
public interface IHtmlTableCellElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the number of spanned columns.
    /// </summary>
    [DomName("colSpan")]
    Int32 ColumnSpan { get; set; }

    /// <summary>
    /// Gets or sets the number of spanned rows.
    /// </summary>
    [DomName("rowSpan")]
    Int32 RowSpan { get; set; }

    /// <summary>
    /// Gets the headers.
    /// </summary>
    [DomName("headers")]
    ISettableTokenList Headers { get; }

    /// <summary>
    /// Gets the index of the cell in its row.
    /// </summary>
    [DomName("cellIndex")]
    Int32 Index { get; }
}
