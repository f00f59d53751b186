namespace AngleSharp.Svg.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The foreignObject element.
/// </summary>
[DomName("SVGForeignObjectElement")]
public interface ISvgForeignObjectElement : ISvgElement
{
}
