/*
 * Reflects the data element's value attribute as a string.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The data element.
/// </summary>
sealed class HtmlDataElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlDataElement
{
    /// <summary>
    /// A missing attribute reads as the empty string.
    /// </summary>
    public String Value { get => GetString("value"); set => SetString("value", value); }
}
