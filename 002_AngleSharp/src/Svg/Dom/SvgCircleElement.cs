namespace AngleSharp.Svg.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// Represents the circle element.
/// </summary>
sealed class SvgCircleElement : SvgElement, ISvgCircleElement
{
    /// <summary>
    /// Creates a new element.
    /// </summary>
    public SvgCircleElement(Document owner, String? prefix = null)
        : base(owner, TagNames.Circle, prefix)
    {
    }
}
