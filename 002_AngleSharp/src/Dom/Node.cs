namespace AngleSharp.Dom;

using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A node of the DOM tree: it knows its owner document, its parent and its children.
/// </summary>
public abstract class Node : EventTarget, INode
{
    /// <summary>
    /// Creates a new node.
    /// </summary>
    /// <param name="owner">The owner document, null for a document itself.</param>
    /// <param name="type">The type of the node.</param>
    /// <param name="flags">The flags of the node.</param>
    protected Node(Document? owner, NodeType type, NodeFlags flags = NodeFlags.None)
    {
        Owner = owner;
        NodeType = type;
        Flags = flags;
    }

    /// <summary>
    /// Gets the document that owns the node, null for a document.
    /// </summary>
    public Document? Owner { get; private set; }

    /// <summary>
    /// Gets the parent node, if any.
    /// </summary>
    public Node? Parent { get; private set; }

    /// <summary>
    /// Gets the children of the node.
    /// </summary>
    public NodeList ChildNodes { get; } = new();

    /// <summary>
    /// Gets the type of the node.
    /// </summary>
    public NodeType NodeType { get; }

    /// <summary>
    /// Gets the flags of the node.
    /// </summary>
    public NodeFlags Flags { get; }

    /// <summary>
    /// Gets the browsing context of the owner document.
    /// </summary>
    public virtual IBrowsingContext Context => Owner!.Context;

    /// <summary>
    /// The document of the node: the document itself or its owner.
    /// </summary>
    private Document NodeDocument => this as Document ?? Owner!;

    /// <summary>
    /// Appends the node as the last child. A node with a parent is removed from it first, and a
    /// node of another document is adopted into this one.
    /// </summary>
    /// <param name="child">The node to append.</param>
    /// <returns>The appended node.</returns>
    public INode AppendChild(INode child)
    {
        var node = (Node)child;
        var document = NodeDocument;
        node.Parent?.RemoveChild(node);

        if (node.Owner is { } oldDocument && oldDocument != document)
        {
            Adopt(node, oldDocument, document);
        }

        ChildNodes.Add(node);
        node.Parent = this;

        if (document.CustomElements is { HasDefinitions: true } registry)
        {
            registry.NodeInserted(node);
        }

        return node;
    }

    /// <summary>
    /// Removes the given child.
    /// </summary>
    /// <param name="child">The child to remove.</param>
    /// <returns>The removed node.</returns>
    public INode RemoveChild(INode child)
    {
        var node = (Node)child;

        if (node.Parent != this)
        {
            throw new DomException(DomError.NotFound);
        }

        // Only a node that was connected gets disconnected by its removal.
        var wasConnected = node.IsConnected();
        ChildNodes.Remove(node);
        node.Parent = null;

        if (wasConnected && NodeDocument.CustomElements is { HasDefinitions: true } registry)
        {
            registry.NodeRemoved(node);
        }

        return node;
    }

    /// <summary>
    /// Creates a copy of the node.
    /// </summary>
    /// <param name="owner">The document that owns the copy.</param>
    /// <param name="deep">True, if the children are copied as well.</param>
    /// <returns>The copy.</returns>
    public abstract Node Clone(Document owner, Boolean deep);

    /// <summary>
    /// Appends deep copies of the children to the target.
    /// </summary>
    /// <param name="target">The copy that gets the children.</param>
    /// <param name="owner">The document that owns the copies.</param>
    protected void CloneChildren(Node target, Document owner)
    {
        foreach (var child in ChildNodes)
        {
            target.AppendChild(child.Clone(owner, true));
        }
    }

    /// <summary>
    /// Every node of the subtree changes its owner before the old registry hears of any move,
    /// since the registry reads the element's new owner.
    /// </summary>
    private static void Adopt(Node node, Document oldDocument, Document document)
    {
        var nodes = new List<Node>();
        Collect(node, nodes);

        foreach (var item in nodes)
        {
            item.Owner = document;
        }

        if (oldDocument.CustomElements is { } registry)
        {
            foreach (var element in nodes.OfType<Element>())
            {
                registry.ElementMoved(element, oldDocument, document);
            }
        }
    }

    private static void Collect(Node node, List<Node> nodes)
    {
        nodes.Add(node);

        foreach (var child in node.ChildNodes)
        {
            Collect(child, nodes);
        }
    }
}
