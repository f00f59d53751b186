namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The template element: its contents are a fragment outside the tree.
/// </summary>
sealed class HtmlTemplateElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlTemplateElement
{
    private DocumentFragment? _content;

    public IDocumentFragment Content => _content ??= new DocumentFragment(Owner!);
}
