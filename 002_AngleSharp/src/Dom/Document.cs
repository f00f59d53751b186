namespace AngleSharp.Dom;

using AngleSharp.Html;
using AngleSharp.Text;
using System;

/// <summary>
/// A document: the root of a DOM tree, shown in a browsing context.
/// </summary>
public class Document : Node, IDocument
{
    internal Document(IBrowsingContext context)
        : base(null, NodeType.Document)
    {
        Context = context;
    }

    /// <summary>
    /// Gets the browsing context of the document.
    /// </summary>
    public override IBrowsingContext Context { get; }

    /// <summary>
    /// The custom element registry, created on first use.
    /// </summary>
    internal CustomElementRegistry? CustomElements { get; set; }

    /// <summary>
    /// No parser loads documents in this core, so a document is never loading.
    /// </summary>
    internal Boolean IsLoading => false;

    /// <summary>
    /// Nothing in this core caches work against the document yet, so there is nothing to mark.
    /// </summary>
    internal void MarkMutated()
    {
    }

    /// <summary>
    /// Creates an HTML element with the given local name and upgrades it if a custom element of
    /// that name is defined.
    /// </summary>
    /// <param name="localName">The name of the element.</param>
    /// <returns>The new element; an unknown element for a name that is no HTML tag.</returns>
    public IElement CreateElement(String localName)
    {
        var element = CreateUncustomizedElement(localName);
        CustomElements?.ElementCreated(element);
        return element;
    }

    /// <inheritdoc />
    public IText CreateTextNode(String data) => new TextNode(this, data);

    /// <inheritdoc />
    public override Node Clone(Document owner, Boolean deep)
    {
        var clone = new Document(Context);

        if (deep)
        {
            CloneChildren(clone, clone);
        }

        return clone;
    }

    /// <summary>
    /// Creates an HTML element of this document with the name in ASCII lowercase, and runs no
    /// custom element hooks.
    /// </summary>
    internal Element CreateUncustomizedElement(String localName)
    {
        if (!localName.IsXmlName())
        {
            throw new DomException(DomError.InvalidCharacter);
        }

        return HtmlElementFactory.Instance.Create(this, localName.ToAsciiLowercase());
    }
}
