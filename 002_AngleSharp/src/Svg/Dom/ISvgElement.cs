namespace AngleSharp.Svg.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;

/// <summary>
/// An element of the SVG namespace.
/// </summary>
[DomName("SVGElement")]
public interface ISvgElement : IElement
{
}
