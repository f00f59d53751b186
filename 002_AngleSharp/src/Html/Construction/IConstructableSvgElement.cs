namespace AngleSharp.Html.Construction;

/// <summary>
/// Marks an SVG element that the HTML tree construction can create.
/// </summary>
public interface IConstructableSvgElement
{
}
