namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The relations between the positions of two nodes.
/// </summary>
[Flags]
public enum DocumentPositions
{
    /// <summary>
    /// Both are the same node.
    /// </summary>
    Same = 0,
    /// <summary>
    /// The nodes are in different trees.
    /// </summary>
    [DomName("DOCUMENT_POSITION_DISCONNECTED")]
    Disconnected = 0x1,
    /// <summary>
    /// The other node comes before.
    /// </summary>
    [DomName("DOCUMENT_POSITION_PRECEDING")]
    Preceding = 0x2,
    /// <summary>
    /// The other node comes after.
    /// </summary>
    [DomName("DOCUMENT_POSITION_FOLLOWING")]
    Following = 0x4,
    /// <summary>
    /// The other node contains this one.
    /// </summary>
    [DomName("DOCUMENT_POSITION_CONTAINS")]
    Contains = 0x8,
    /// <summary>
    /// The other node is contained by this one.
    /// </summary>
    [DomName("DOCUMENT_POSITION_CONTAINED_BY")]
    ContainedBy = 0x10,
    /// <summary>
    /// The order was chosen by the implementation.
    /// </summary>
    [DomName("DOCUMENT_POSITION_IMPLEMENTATION_SPECIFIC")]
    ImplementationSpecific = 0x20,
}
