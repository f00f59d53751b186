namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// An element of the HTML namespace.
/// </summary>
public class HtmlElement : Element
{
    /// <summary>
    /// Creates a new element.
    /// </summary>
    /// <param name="owner">The owner document.</param>
    /// <param name="localName">The local name.</param>
    /// <param name="prefix">The prefix, if any.</param>
    /// <param name="flags">The flags of the element.</param>
    public HtmlElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
        : base(owner, localName, prefix, NamespaceNames.HtmlUri, flags)
    {
    }

    /// <inheritdoc />
    public override IElement ParseSubtree(String html) =>
        this.ParseHtmlSubtree(html);

    /// <inheritdoc />
    public override Node Clone(Document owner, Boolean deep)
    {
        // The factory gives an unknown name an unknown element again.
        var clone = HtmlElementFactory.Instance.Create(owner, LocalName, Prefix);
        CloneElement(clone, owner, deep);
        return clone;
    }
}
