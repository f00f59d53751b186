namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;
using System.Collections.Generic;

/// <summary>
/// A list of nodes.
/// </summary>
[DomName("NodeList")]
public interface INodeList : IEnumerable<INode>
{
    /// <summary>
    /// Gets the node at the given index.
    /// </summary>
    [DomName("item")]
    INode? this[Int32 index] { get; }

    /// <summary>
    /// Gets the number of entries.
    /// </summary>
    [DomName("length")]
    Int32 Length { get; }
}
