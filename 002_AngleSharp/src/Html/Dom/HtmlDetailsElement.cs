namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using AngleSharp.Html.Dom.Events;
using System;

/// <summary>
/// The details element: opening or closing it through open fires a toggle event.
/// </summary>
sealed class HtmlDetailsElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlDetailsElement
{
    public Boolean IsOpen
    {
        get => HasAttribute("open");
        set
        {
            if (value != IsOpen)
            {
                SetBooleanAttribute("open", value);
                Dispatch(new ToggleEvent("toggle", false, false, value ? "closed" : "open", value ? "open" : "closed"));
            }
        }
    }
}
