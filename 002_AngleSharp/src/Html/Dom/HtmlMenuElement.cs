/*
 * Reflects the menu element's label and type attributes as strings; each getter reads its
 * attribute through GetString and each setter writes it through SetString.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The menu element.
/// </summary>
sealed class HtmlMenuElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlMenuElement
{
    public String? Label { get => GetString("label"); set => SetString("label", value); }
    public String? Type { get => GetString("type"); set => SetString("type", value); }
}
