namespace AngleSharp.Svg.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The desc element.
/// </summary>
[DomName("SVGDescElement")]
public interface ISvgDescriptionElement : ISvgElement
{
}
