/*
 * Reflects the menuitem element's attributes: plain strings through GetString, the icon as a URL,
 * and the disabled, checked and default flags by whether their attributes are present.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The menuitem element: its command is the element that its command attribute names.
/// </summary>
sealed class HtmlMenuItemElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlMenuItemElement
{
    public String? Type { get => GetString("type"); set => SetString("type", value); }
    public String? Label { get => GetString("label"); set => SetString("label", value); }
    /// <summary>
    /// Reads resolve the icon attribute through GetUrl, while writes store the given string
    /// unchanged.
    /// </summary>
    public String? Icon { get => GetUrl("icon"); set => SetString("icon", value); }
    public Boolean IsDisabled { get => HasAttribute("disabled"); set => SetBooleanAttribute("disabled", value); }
    public Boolean IsChecked { get => HasAttribute("checked"); set => SetBooleanAttribute("checked", value); }
    public Boolean IsDefault { get => HasAttribute("default"); set => SetBooleanAttribute("default", value); }
    public String? RadioGroup { get => GetString("radiogroup"); set => SetString("radiogroup", value); }
    /// <summary>
    /// Looks up the element whose id is the command attribute's value; the result is null when no
    /// element matches or the match is not an HTML element.
    /// </summary>
    public IHtmlElement? Command => FindById(GetAttribute("command")) as IHtmlElement;
}
