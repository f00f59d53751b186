namespace AngleSharp.Svg.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// Represents the style element.
/// </summary>
sealed class SvgStyleElement : SvgElement
{
    /// <summary>
    /// Creates a new element.
    /// </summary>
    public SvgStyleElement(Document owner, String? prefix = null)
        : base(owner, TagNames.Style, prefix)
    {
    }
}
