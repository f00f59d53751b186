/*
 * Gives the time element one property of its own, DateTime, which reads and writes the datetime
 * attribute through the string helpers.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The time element.
/// </summary>
sealed class HtmlTimeElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlTimeElement
{
    public String? DateTime { get => GetString("datetime"); set => SetString("datetime", value); }
}
