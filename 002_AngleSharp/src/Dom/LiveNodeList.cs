namespace AngleSharp.Dom;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A node list that asks for its nodes anew on every access, so it follows the tree.
/// </summary>
sealed class LiveNodeList : INodeList
{
    private readonly Func<IEnumerable<INode>> _nodes;

    /// <summary>
    /// Creates a list over the nodes that the function gives.
    /// </summary>
    public LiveNodeList(Func<IEnumerable<INode>> nodes)
    {
        _nodes = nodes;
    }

    /// <summary>
    /// Gets the node at the given index, or null if outside the list.
    /// </summary>
    public INode? this[Int32 index] => index < 0 ? null : _nodes().ElementAtOrDefault(index);

    /// <summary>
    /// Gets the number of nodes.
    /// </summary>
    public Int32 Length => _nodes().Count();

    /// <summary>
    /// Enumerates the nodes.
    /// </summary>
    public IEnumerator<INode> GetEnumerator() => _nodes().GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
