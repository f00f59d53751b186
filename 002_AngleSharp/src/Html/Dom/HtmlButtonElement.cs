/*
 * Reflects the button's content attributes as properties and decides whether the button takes part
 * in constraint validation.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The button element: only a submit button is a candidate for constraint validation.
/// </summary>
sealed class HtmlButtonElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlFormControlElement(owner, localName, prefix, flags), IHtmlButtonElement
{
    public String Type { get => GetKeyword("type", "submit", "submit", "submit", "reset", "button"); set => SetAttribute("type", value); }
    public String Value { get => GetString("value"); set => SetAttribute("value", value); }
    public String FormAction { get => GetAction("formaction"); set => SetAttribute("formaction", value); }
    public String FormEncType { get => GetKeyword("formenctype", "", HtmlFormElement.EncTypes[0], HtmlFormElement.EncTypes); set => SetAttribute("formenctype", value); }
    public String FormMethod { get => GetKeyword("formmethod", "", "get", HtmlFormElement.Methods); set => SetAttribute("formmethod", value); }
    /// <summary>
    /// Only the presence of formnovalidate counts, so formnovalidate="false" still reads as true.
    /// </summary>
    public Boolean FormNoValidate { get => HasAttribute("formnovalidate"); set => SetBooleanAttribute("formnovalidate", value); }
    public String FormTarget { get => GetString("formtarget"); set => SetAttribute("formtarget", value); }
    /// <summary>
    /// The check runs on the keyword that Type returns, not on the raw attribute. For example,
    /// type="reset" gives Type "reset", so the button is barred and never validated.
    /// </summary>
    protected override Boolean IsBarred => Type != "submit";
}
