/*
 * Lets the title element read and write its text.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;
using System.Linq;

/// <summary>
/// The title element.
/// </summary>
sealed class HtmlTitleElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlTitleElement
{
    /// <summary>
    /// The getter joins only direct text children, so text inside child elements is skipped; the
    /// setter goes through TextContent.
    /// </summary>
    public String Text { get => String.Concat(ChildNodes.OfType<TextNode>().Select(m => m.Data)); set => TextContent = value; }
}
