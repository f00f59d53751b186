namespace AngleSharp.Svg.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The circle element.
/// </summary>
[DomName("SVGCircleElement")]
public interface ISvgCircleElement : ISvgElement
{
}
