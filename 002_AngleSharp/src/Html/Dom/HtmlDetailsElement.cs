/*
 * Maps the details element's open attribute to a boolean. Whenever the attribute appears or
 * disappears, by any means, it dispatches a toggle event carrying the old and new states.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using AngleSharp.Html.Dom.Events;
using AngleSharp.Text;
using System;

/// <summary>
/// The details element: adding or removing its open attribute, also through open, fires a toggle
/// event.
/// </summary>
sealed class HtmlDetailsElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlDetailsElement
{
    public Boolean IsOpen
    {
        get => HasAttribute("open");
        set
        {
            // Without this check, setting true would rewrite an existing value such as open="open"
            // to the empty string.
            if (value != IsOpen)
            {
                SetBooleanAttribute("open", value);
            }
        }
    }

    internal override void AttributeChanged(String localName, String? oldValue, String? newValue, String? namespaceUri)
    {
        // Only presence changes count: changing open="a" to open="b" leaves both values non-null,
        // so no event fires.
        if (localName.Is("open") && namespaceUri is null && (oldValue is null) != (newValue is null))
        {
            var value = newValue is not null;
            // The old state is the opposite of the new one, so adding open gives "closed" to
            // "open".
            Dispatch(new ToggleEvent("toggle", false, false, value ? "closed" : "open", value ? "open" : "closed"));
        }
    }
}
