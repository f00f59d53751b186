namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// Walks the nodes of a subtree in document order.
/// </summary>
[DomName("NodeIterator")]
public interface INodeIterator
{
    /// <summary>
    /// Gets the root.
    /// </summary>
    [DomName("root")]
    [DomSameObject]
    INode Root { get; }

    /// <summary>
    /// Gets the reference node.
    /// </summary>
    [DomName("referenceNode")]
    INode Reference { get; }

    /// <summary>
    /// Gets the pointer before the reference node flag.
    /// </summary>
    [DomName("pointerBeforeReferenceNode")]
    Boolean IsBeforeReference { get; }

    /// <summary>
    /// Gets the kinds of nodes shown.
    /// </summary>
    [DomName("whatToShow")]
    FilterSettings Settings { get; }

    /// <summary>
    /// Gets the filter.
    /// </summary>
    [DomName("filter")]
    NodeFilter? Filter { get; }

    /// <summary>
    /// Moves to the next node and returns it.
    /// </summary>
    [DomName("nextNode")]
    INode? Next();

    /// <summary>
    /// Moves to the previous node and returns it.
    /// </summary>
    [DomName("previousNode")]
    INode? Previous();
}
