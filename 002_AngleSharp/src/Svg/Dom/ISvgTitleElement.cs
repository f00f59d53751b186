namespace AngleSharp.Svg.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The title element.
/// </summary>
[DomName("SVGTitleElement")]
public interface ISvgTitleElement : ISvgElement
{
}
