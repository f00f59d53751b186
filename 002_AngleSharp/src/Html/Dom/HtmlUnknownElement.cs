namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// An HTML element whose name is no HTML tag and no valid custom element name.
/// </summary>
sealed class HtmlUnknownElement : HtmlElement, IHtmlUnknownElement
{
    /// <summary>
    /// Creates a new element.
    /// </summary>
    public HtmlUnknownElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
        : base(owner, localName, prefix, flags)
    {
    }
}
