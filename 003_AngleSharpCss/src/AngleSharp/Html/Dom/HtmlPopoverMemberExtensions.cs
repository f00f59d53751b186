namespace AngleSharp.Html.Dom;

using System;

/// <summary>
/// The popover state of an element, which its interface does not hold: the :popover-open
/// selector reads it.
/// </summary>
public static class HtmlPopoverMemberExtensions
{
    /// <summary>
    /// Gets if the element is a popover shown by showPopover and not hidden since.
    /// </summary>
    public static Boolean IsPopoverOpen(IHtmlElement element) => element is HtmlElement { IsPopoverShowing: true };
}
