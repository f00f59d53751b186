namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The kinds of table cells.
/// </summary>
public enum TableCellKind
{
    /// <summary>
    /// A data cell.
    /// </summary>
    [DomName("td")]
    Td,
    /// <summary>
    /// A header cell.
    /// </summary>
    [DomName("th")]
    Th,
}
