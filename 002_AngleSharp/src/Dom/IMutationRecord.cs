namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// A recorded change of the tree.
/// </summary>
[DomName("MutationRecord")]
public interface IMutationRecord
{
    /// <summary>
    /// Gets the type.
    /// </summary>
    [DomName("type")]
    String Type { get; }

    /// <summary>
    /// Gets the target.
    /// </summary>
    [DomName("target")]
    [DomSameObject]
    INode Target { get; }

    /// <summary>
    /// Gets the added nodes.
    /// </summary>
    [DomName("addedNodes")]
    [DomSameObject]
    INodeList Added { get; }

    /// <summary>
    /// Gets the removed nodes.
    /// </summary>
    [DomName("removedNodes")]
    [DomSameObject]
    INodeList Removed { get; }

    /// <summary>
    /// Gets the previous sibling.
    /// </summary>
    [DomName("previousSibling")]
    INode? PreviousSibling { get; }

    /// <summary>
    /// Gets the next sibling.
    /// </summary>
    [DomName("nextSibling")]
    INode? NextSibling { get; }

    /// <summary>
    /// Gets the attribute name.
    /// </summary>
    [DomName("attributeName")]
    String? AttributeName { get; }

    /// <summary>
    /// Gets the attribute namespace.
    /// </summary>
    [DomName("attributeNamespace")]
    String? AttributeNamespace { get; }

    /// <summary>
    /// Gets the previous value.
    /// </summary>
    [DomName("oldValue")]
    String? PreviousValue { get; }
}
