/*
 * Reflects the span attribute of col and colgroup, capped at 1000, so span 2000 reads as 1000.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The col and colgroup elements.
/// </summary>
sealed class HtmlTableColumnElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlTableColumnElement
{
    public Int32 Span { get => Math.Min(GetInteger("span", 1, 1), 1000); set => SetInteger("span", value); }
}
