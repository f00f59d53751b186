namespace AngleSharp.Svg.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// Represents the svg element.
/// </summary>
sealed class SvgSvgElement : SvgElement, ISvgSvgElement
{
    /// <summary>
    /// Creates a new element.
    /// </summary>
    public SvgSvgElement(Document owner, String? prefix = null)
        : base(owner, TagNames.Svg, prefix)
    {
    }
}
