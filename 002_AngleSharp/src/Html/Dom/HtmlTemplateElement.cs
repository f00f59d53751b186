namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The template element: its contents are a fragment outside the tree, of the inert document of
/// the template's document.
/// </summary>
sealed class HtmlTemplateElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlTemplateElement
{
    private DocumentFragment? _content;

    public IDocumentFragment Content => _content ??= new DocumentFragment(Owner!.TemplateDocument);

    /// <summary>
    /// The contents move into the inert document of the template's new document.
    /// </summary>
    internal override void Adopted()
    {
        if (_content is not null)
        {
            Owner!.TemplateDocument.Adopt(_content);
        }
    }

    /// <summary>
    /// A deep copy copies the contents as well, into the contents of the copy.
    /// </summary>
    public override Node Clone(Document owner, Boolean deep)
    {
        var clone = (HtmlTemplateElement)base.Clone(owner, deep);

        foreach (var child in deep && _content is not null ? _content.ChildNodes.ToArray() : [])
        {
            clone.Content.AppendChild(child.Clone(owner.TemplateDocument, true));
        }

        return clone;
    }
}
