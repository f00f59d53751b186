namespace AngleSharp.Svg.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// Represents the foreign object element.
/// </summary>
sealed class SvgForeignObjectElement : SvgElement, ISvgForeignObjectElement
{
    /// <summary>
    /// Creates a new element.
    /// </summary>
    public SvgForeignObjectElement(Document owner, String? prefix = null)
        : base(owner, TagNames.ForeignObject, prefix, NodeFlags.Special | NodeFlags.Scoped | NodeFlags.HtmlTip)
    {
    }
}
