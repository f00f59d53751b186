namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The legend element: its form is that of its fieldset.
/// </summary>
sealed class HtmlLegendElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlLegendElement
{
    public IHtmlFormElement? Form => (Parent as HtmlFieldSetElement)?.Form;
}
