namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// A notation declared in a document type (legacy).
/// </summary>
[DomName("Notation")]
public class Notation : Node
{
    /// <summary>
    /// Creates a new notation with the given name.
    /// </summary>
    /// <param name="owner">The owner document.</param>
    /// <param name="name">The name.</param>
    public Notation(Document owner, String name)
        : base(owner, NodeType.Notation)
    {
        NodeName = name;
    }

    /// <inheritdoc />
    public override String NodeName { get; }

    /// <summary>
    /// Gets or sets the public identifier.
    /// </summary>
    [DomName("publicId")]
    public String? PublicId { get; set; }

    /// <summary>
    /// Gets or sets the system identifier.
    /// </summary>
    [DomName("systemId")]
    public String? SystemId { get; set; }

    /// <inheritdoc />
    public override Node Clone(Document owner, Boolean deep) =>
        new Notation(owner, NodeName) { PublicId = PublicId, SystemId = SystemId };
}
