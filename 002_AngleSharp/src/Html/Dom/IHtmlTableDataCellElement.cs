namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The td element.
/// </summary>
[DomName("HTMLTableDataCellElement")]
public interface IHtmlTableDataCellElement : IHtmlTableCellElement
{
}
