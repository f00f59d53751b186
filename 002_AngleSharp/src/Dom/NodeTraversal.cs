namespace AngleSharp.Dom;

using System;

/// <summary>
/// What node iterators and tree walkers share: the root, the kinds of nodes shown and the filter.
/// </summary>
abstract class NodeTraversal
{
    private Boolean _isActive;

    /// <summary>
    /// Creates a traversal of the subtree of the root.
    /// </summary>
    protected NodeTraversal(INode root, FilterSettings settings, NodeFilter? filter)
    {
        Root = root;
        Settings = settings;
        Filter = filter;
    }

    /// <inheritdoc cref="ITreeWalker.Root" />
    public INode Root { get; }

    /// <inheritdoc cref="ITreeWalker.Settings" />
    public FilterSettings Settings { get; }

    /// <inheritdoc cref="ITreeWalker.Filter" />
    public NodeFilter? Filter { get; }

    /// <summary>
    /// Skips a node of a kind that is not shown, and asks the filter about the others. A filter
    /// that moves this traversal while it runs gets an InvalidStateError.
    /// </summary>
    protected FilterResult Check(INode node)
    {
        if (_isActive)
        {
            throw new DomException(DomError.InvalidState);
        }
        else if (((UInt32)Settings & (1u << ((Int32)node.NodeType - 1))) == 0)
        {
            return FilterResult.Skip;
        }
        else if (Filter is null)
        {
            return FilterResult.Accept;
        }

        _isActive = true;

        try
        {
            return Filter(node);
        }
        finally
        {
            _isActive = false;
        }
    }
}
