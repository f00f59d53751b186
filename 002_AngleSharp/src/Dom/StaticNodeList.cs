namespace AngleSharp.Dom;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A node list that keeps the nodes it was given, whatever changes in the tree later.
/// </summary>
sealed class StaticNodeList : INodeList
{
    private readonly INode[] _nodes;

    /// <summary>
    /// Creates a list of the given nodes.
    /// </summary>
    public StaticNodeList(IEnumerable<INode> nodes)
    {
        _nodes = nodes.ToArray();
    }

    /// <summary>
    /// Gets the node at the given index, or null if outside the list.
    /// </summary>
    public INode? this[Int32 index] => index >= 0 && index < _nodes.Length ? _nodes[index] : null;

    /// <summary>
    /// Gets the number of nodes.
    /// </summary>
    public Int32 Length => _nodes.Length;

    /// <summary>
    /// Enumerates the nodes.
    /// </summary>
    public IEnumerator<INode> GetEnumerator() => ((IEnumerable<INode>)_nodes).GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
