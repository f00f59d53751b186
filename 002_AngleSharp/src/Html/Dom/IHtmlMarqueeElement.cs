namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The marquee element.
/// </summary>
[DomName("HTMLMarqueeElement")]
public interface IHtmlMarqueeElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the scroll distance per step.
    /// </summary>
    [DomName("scrollAmount")]
    Int32 ScrollAmount { get; set; }

    /// <summary>
    /// Gets or sets the delay between scroll steps.
    /// </summary>
    [DomName("scrollDelay")]
    Int32 ScrollDelay { get; set; }

    /// <summary>
    /// Gets or sets the loop count.
    /// </summary>
    [DomName("loop")]
    Int32 Loop { get; set; }
}
