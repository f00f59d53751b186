/*
 * Moves a current node through the subtree under Root, using the inherited Check to rate each node
 * as accepted, skipped or rejected. Each move returns the accepted node it reaches and makes it
 * Current, or returns null and leaves Current as it was. A skipped node is not returned, but its
 * children can be; a rejected node's children are not entered by the descending moves. Root bounds
 * the walk: the climbing loops stop there.
 */
namespace AngleSharp.Dom;

using System;

/// <summary>
/// Moves through the shown nodes of a subtree from a current node, by the steps of the DOM
/// standard.
/// </summary>
sealed class TreeWalker : NodeTraversal, ITreeWalker
{
    /// <summary>
    /// Creates a walker that stands on the root.
    /// </summary>
    public TreeWalker(INode root, FilterSettings settings, NodeFilter? filter)
        : base(root, settings, filter)
    {
        Current = root;
    }

    /// <inheritdoc />
    public INode Current { get; set; }

    /// <inheritdoc />
    public INode? ToParent()
    {
        // Climbs through skipped and rejected ancestors until one is accepted, stopping at Root or
        // at a node without a parent.
        for (var node = Current; node != Root && node.Parent is { } parent;)
        {
            node = parent;

            if (Check(node) == FilterResult.Accept)
            {
                return Current = node;
            }
        }

        return null;
    }

    /// <inheritdoc />
    public INode? ToFirst() => TraverseChildren(true);

    /// <inheritdoc />
    public INode? ToLast() => TraverseChildren(false);

    /// <inheritdoc />
    public INode? ToNextSibling() => TraverseSiblings(true);

    /// <inheritdoc />
    public INode? ToPreviousSibling() => TraverseSiblings(false);

    /// <inheritdoc />
    public INode? ToPrevious()
    {
        var node = Current;

        while (node != Root)
        {
            // The condition reads node.PreviousSibling again after node has moved, so after a
            // descent it continues from the deepest node reached.
            for (var sibling = node.PreviousSibling; sibling is not null; sibling = node.PreviousSibling)
            {
                node = sibling;
                var result = Check(node);

                // Goes down to the deepest last child, since that node comes right before the
                // sibling's following nodes in tree order; a reject stops the descent.
                while (result != FilterResult.Reject && node.LastChild is { } last)
                {
                    node = last;
                    result = Check(node);
                }

                if (result == FilterResult.Accept)
                {
                    return Current = node;
                }
            }

            // With no previous siblings left, the parent is what precedes in tree order, unless
            // the walk has reached Root or a detached node.
            if (node == Root || node.Parent is not { } parent)
            {
                return null;
            }

            node = parent;

            if (Check(node) == FilterResult.Accept)
            {
                return Current = node;
            }
        }

        return null;
    }

    /// <inheritdoc />
    public INode? ToNext()
    {
        var node = Current;
        // Accept at the start lets Current's own children be entered whatever the filter would say
        // of Current.
        var result = FilterResult.Accept;

        while (true)
        {
            while (result != FilterResult.Reject && node.FirstChild is { } first)
            {
                node = first;
                result = Check(node);

                if (result == FilterResult.Accept)
                {
                    return Current = node;
                }
            }

            var sibling = default(INode);

            // Finds the next sibling of node or of its nearest ancestor that has one; reaching
            // Root ends the walk, so it never leaves the subtree.
            for (INode? temporary = node; sibling is null; temporary = temporary.Parent)
            {
                if (temporary is null || temporary == Root)
                {
                    return null;
                }

                sibling = temporary.NextSibling;
            }

            node = sibling;
            result = Check(node);

            if (result == FilterResult.Accept)
            {
                return Current = node;
            }
        }
    }

    /// <summary>
    /// Moves to the first (or last) shown child, looking into skipped children.
    /// </summary>
    private INode? TraverseChildren(Boolean first)
    {
        var node = first ? Current.FirstChild : Current.LastChild;

        while (node is not null)
        {
            var result = Check(node);

            if (result == FilterResult.Accept)
            {
                return Current = node;
            }
            else if (result == FilterResult.Skip && (first ? node.FirstChild : node.LastChild) is { } child)
            {
                node = child;
                continue;
            }

            while (node is not null)
            {
                if ((first ? node.NextSibling : node.PreviousSibling) is { } sibling)
                {
                    node = sibling;
                    break;
                }

                var parent = node.Parent;

                // Climbing back up to Current or Root means that every node under Current was
                // tried.
                if (parent is null || parent == Root || parent == Current)
                {
                    return null;
                }

                node = parent;
            }
        }

        return null;
    }

    /// <summary>
    /// Moves to the next (or previous) shown sibling, looking into skipped siblings.
    /// </summary>
    private INode? TraverseSiblings(Boolean next)
    {
        var node = Current;

        // Root has no siblings within the walk.
        if (node == Root)
        {
            return null;
        }

        while (true)
        {
            var sibling = next ? node.NextSibling : node.PreviousSibling;

            while (sibling is not null)
            {
                node = sibling;
                var result = Check(node);

                if (result == FilterResult.Accept)
                {
                    return Current = node;
                }

                // A skipped sibling's children come first; a rejected or childless one gives way
                // to the sibling after it.
                sibling = next ? node.FirstChild : node.LastChild;

                if (result == FilterResult.Reject || sibling is null)
                {
                    sibling = next ? node.NextSibling : node.PreviousSibling;
                }
            }

            node = node.Parent;

            // Only skipped parents are climbed out of, so their siblings count as Current's; an
            // accepted parent ends the search.
            if (node is null || node == Root || Check(node) == FilterResult.Accept)
            {
                return null;
            }
        }
    }
}
