namespace AngleSharp.Dom;

using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The ordered children of a node.
/// </summary>
public sealed class NodeList : IEnumerable<Node>, INodeList
{
    private readonly List<Node> _nodes = new();

    internal NodeList()
    {
    }

    /// <summary>
    /// Gets the node at the given index.
    /// </summary>
    /// <param name="index">The zero-based index.</param>
    public Node this[Int32 index] => _nodes[index];

    /// <summary>
    /// Gets the node at the given index, or null if outside the list.
    /// </summary>
    INode? INodeList.this[Int32 index] => index >= 0 && index < _nodes.Count ? _nodes[index] : null;

    /// <summary>
    /// Gets the number of nodes.
    /// </summary>
    public Int32 Length => _nodes.Count;

    /// <summary>
    /// Bumped by every change of the list, so that cached positions can tell they are stale.
    /// </summary>
    internal Int32 Version { get; private set; }

    /// <summary>
    /// Gets the index of the node, or -1 if the node is not in the list.
    /// </summary>
    internal Int32 Index(Node node) => _nodes.IndexOf(node);

    internal void Add(Node node)
    {
        _nodes.Add(node);
        Version++;
    }

    internal void Insert(Int32 index, Node node)
    {
        _nodes.Insert(index, node);
        Version++;
    }

    /// <summary>
    /// Copies the nodes, so that the tree can change while they are walked.
    /// </summary>
    internal Node[] ToArray() => _nodes.ToArray();

    internal void Remove(Node node)
    {
        _nodes.Remove(node);
        Version++;
    }

    /// <inheritdoc />
    public IEnumerator<Node> GetEnumerator() => _nodes.GetEnumerator();

    IEnumerator<INode> IEnumerable<INode>.GetEnumerator() => GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
