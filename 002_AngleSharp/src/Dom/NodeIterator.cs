namespace AngleSharp.Dom;

using System;

/// <summary>
/// Walks the nodes of a subtree in tree order, forwards and backwards, from a reference node.
/// </summary>
sealed class NodeIterator : NodeTraversal, INodeIterator
{
    /// <summary>
    /// Creates an iterator that stands before the root.
    /// </summary>
    public NodeIterator(INode root, FilterSettings settings, NodeFilter? filter)
        : base(root, settings, filter)
    {
        Reference = root;
        IsBeforeReference = true;
    }

    /// <inheritdoc />
    public INode Reference { get; private set; }

    /// <inheritdoc />
    public Boolean IsBeforeReference { get; private set; }

    /// <inheritdoc />
    public INode? Next() => Traverse(true);

    /// <inheritdoc />
    public INode? Previous() => Traverse(false);

    /// <summary>
    /// Moves past the reference node until the filter accepts a node, and makes that the
    /// reference node.
    /// </summary>
    private INode? Traverse(Boolean forward)
    {
        var node = Reference;
        var beforeNode = IsBeforeReference;

        do
        {
            if (forward != beforeNode)
            {
                node = forward ? Following(node) : Preceding(node);

                if (node is null)
                {
                    return null;
                }
            }
            else
            {
                beforeNode = !forward;
            }
        }
        while (Check(node) != FilterResult.Accept);

        Reference = node;
        IsBeforeReference = beforeNode;
        return node;
    }

    /// <summary>
    /// The next node of the subtree in tree order, if any.
    /// </summary>
    private INode? Following(INode node)
    {
        if (node.FirstChild is { } child)
        {
            return child;
        }

        for (INode? current = node; current is not null && current != Root; current = current.Parent)
        {
            if (current.NextSibling is { } sibling)
            {
                return sibling;
            }
        }

        return null;
    }

    /// <summary>
    /// The previous node of the subtree in tree order, if any.
    /// </summary>
    private INode? Preceding(INode node)
    {
        if (node == Root)
        {
            return null;
        }
        else if (node.PreviousSibling is { } sibling)
        {
            while (sibling.LastChild is { } last)
            {
                sibling = last;
            }

            return sibling;
        }

        return node.Parent;
    }
}
