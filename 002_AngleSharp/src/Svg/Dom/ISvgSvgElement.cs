namespace AngleSharp.Svg.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The svg element.
/// </summary>
[DomName("SVGSVGElement")]
public interface ISvgSvgElement : ISvgElement
{
}
