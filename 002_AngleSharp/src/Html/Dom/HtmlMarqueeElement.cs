/*
 * Maps the marquee element's scroll amount, scroll delay and loop attributes to integers. The loop
 * setter silently ignores zero and any negative number other than -1, leaving the attribute
 * unchanged.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The marquee element.
/// </summary>
sealed class HtmlMarqueeElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlMarqueeElement
{
    public Int32 ScrollAmount { get => GetInteger("scrollamount", 6, 0); set => SetInteger("scrollamount", value); }
    public Int32 ScrollDelay { get => GetInteger("scrolldelay", 85, 0); set => SetInteger("scrolldelay", value); }
    public Int32 Loop { get => GetInteger("loop", -1, 1); set { if (value > 0 || value == -1) { SetInteger("loop", value); } } }
}
