namespace AngleSharp.Svg.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// Represents the title element.
/// </summary>
sealed class SvgTitleElement : SvgElement, ISvgTitleElement
{
    /// <summary>
    /// Creates a new element.
    /// </summary>
    public SvgTitleElement(Document owner, String? prefix = null)
        : base(owner, TagNames.Title, prefix, NodeFlags.Special | NodeFlags.Scoped | NodeFlags.HtmlTip)
    {
    }
}
