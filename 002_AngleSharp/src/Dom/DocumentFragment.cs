namespace AngleSharp.Dom;

using System;

/// <summary>
/// A lightweight container of nodes without a parent; inserting it inserts its children.
/// </summary>
public partial class DocumentFragment : Node, IDocumentFragment
{
    /// <summary>
    /// Creates a new, empty fragment.
    /// </summary>
    /// <param name="owner">The owner document.</param>
    public DocumentFragment(Document owner)
        : base(owner, NodeType.DocumentFragment)
    {
    }

    /// <inheritdoc />
    public IHtmlCollection<IElement> Children => GetChildElements();

    /// <inheritdoc />
    public IElement? FirstElementChild => GetFirstElementChild();

    /// <inheritdoc />
    public IElement? LastElementChild => GetLastElementChild();

    /// <inheritdoc />
    public Int32 ChildElementCount => GetChildElementCount();

    /// <inheritdoc />
    public void Append(params INode[] nodes) => AppendNodes(nodes);

    /// <inheritdoc />
    public void Prepend(params INode[] nodes) => PrependNodes(nodes);

    /// <inheritdoc />
    public void ReplaceChildren(params INode[] nodes) => ReplaceChildNodes(nodes);

    /// <inheritdoc />
    public IElement? GetElementById(String elementId) => FindElementById(elementId);

    /// <summary>
    /// Returns the first descendant element that matches the selectors.
    /// </summary>
    public IElement? QuerySelector(String selectors) => FindElementBySelectors(selectors, null);

    /// <summary>
    /// Returns the descendant elements that match the selectors, in tree order, as a static
    /// collection.
    /// </summary>
    public IHtmlCollection<IElement> QuerySelectorAll(String selectors) => FindElementsBySelectors(selectors, null);

    /// <inheritdoc />
    public override Node Clone(Document owner, Boolean deep)
    {
        var clone = new DocumentFragment(owner);

        if (deep)
        {
            CloneChildren(clone, owner);
        }

        return clone;
    }
}
