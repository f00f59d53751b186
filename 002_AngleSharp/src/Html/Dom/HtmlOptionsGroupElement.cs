namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The optgroup element.
/// </summary>
sealed class HtmlOptionsGroupElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlOptionsGroupElement
{
    public Boolean IsDisabled { get => HasAttribute("disabled"); set => SetBooleanAttribute("disabled", value); }
    public String? Label { get => GetString("label"); set => SetString("label", value); }

    /// <summary>
    /// An option inserted or removed selects again in the select that holds the group.
    /// </summary>
    internal override void ChildChanged(Node child)
    {
        if (child is HtmlOptionElement && Parent is HtmlSelectElement select)
        {
            select.Reselect();
        }
    }
}
