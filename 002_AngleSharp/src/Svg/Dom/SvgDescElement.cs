namespace AngleSharp.Svg.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// Represents the desc element.
/// </summary>
sealed class SvgDescElement : SvgElement, ISvgDescriptionElement
{
    /// <summary>
    /// Creates a new element.
    /// </summary>
    public SvgDescElement(Document owner, String? prefix = null)
        : base(owner, TagNames.Desc, prefix, NodeFlags.Special | NodeFlags.Scoped | NodeFlags.HtmlTip)
    {
    }
}
