/*
 * Reflects the ol element's reversed flag by the attribute's presence, its start number and its
 * type string.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The ol element.
/// </summary>
sealed class HtmlOrderedListElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlOrderedListElement
{
    public Boolean IsReversed { get => HasAttribute("reversed"); set => SetBooleanAttribute("reversed", value); }
    /// <summary>
    /// 1 is the default passed to GetInteger.
    /// </summary>
    public Int32 Start { get => GetInteger("start", 1); set => SetInteger("start", value); }
    public String? Type { get => GetString("type"); set => SetString("type", value); }
}
