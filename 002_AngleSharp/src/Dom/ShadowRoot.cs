namespace AngleSharp.Dom;

using System;

/// <summary>
/// The root of a shadow tree that an element hosts.
/// </summary>
public sealed partial class ShadowRoot : Node, IShadowRoot
{
    /// <summary>
    /// Creates the shadow root of the host.
    /// </summary>
    /// <param name="host">The element that hosts the shadow tree.</param>
    /// <param name="mode">The mode of the shadow root.</param>
    internal ShadowRoot(Element host, ShadowRootMode mode)
        : base(host.Owner, NodeType.DocumentFragment)
    {
        Host = host;
        Mode = mode;
    }

    /// <summary>
    /// Gets the element that hosts the shadow tree.
    /// </summary>
    public Element Host { get; }

    IElement? IShadowRoot.Host => Host;

    /// <inheritdoc />
    public ShadowRootMode Mode { get; }

    /// <summary>
    /// Gets the focused element of the document, retargeted against the shadow tree: the
    /// element itself if it is in this tree, the host in this tree of its shadow tree, if any.
    /// </summary>
    public IElement? ActiveElement
    {
        get
        {
            INode? node = (Owner as IDocument)?.ActiveElement;

            while (node is not null)
            {
                var root = node.GetRoot();

                if (root == this)
                {
                    return node as IElement;
                }

                node = (root as ShadowRoot)?.Host;
            }

            return null;
        }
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
    /// Creates a fragment with copies of the children, as a shadow root is cloned as a
    /// fragment.
    /// </summary>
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
