namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The document type node.
/// </summary>
[DomName("DocumentType")]
public interface IDocumentType : INode, IChildNode
{
    /// <summary>
    /// Gets the name.
    /// </summary>
    [DomName("name")]
    String Name { get; }

    /// <summary>
    /// Gets the public identifier.
    /// </summary>
    [DomName("publicId")]
    String PublicIdentifier { get; }

    /// <summary>
    /// Gets the system identifier.
    /// </summary>
    [DomName("systemId")]
    String SystemIdentifier { get; }
}
