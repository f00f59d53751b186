namespace AngleSharp.Dom;

using System;

/// <summary>
/// The document type node.
/// </summary>
public sealed class DocumentType : Node, IDocumentType
{
    /// <summary>
    /// Creates a new document type.
    /// </summary>
    /// <param name="owner">The owner document.</param>
    /// <param name="name">The name.</param>
    /// <param name="publicId">The public identifier.</param>
    /// <param name="systemId">The system identifier.</param>
    public DocumentType(Document owner, String name, String publicId, String systemId)
        : base(owner, NodeType.DocumentType)
    {
        Name = name;
        PublicIdentifier = publicId;
        SystemIdentifier = systemId;
    }

    /// <inheritdoc />
    public String Name { get; }

    /// <inheritdoc />
    public String PublicIdentifier { get; }

    /// <inheritdoc />
    public String SystemIdentifier { get; }

    /// <inheritdoc />
    public override String NodeName => Name;

    /// <inheritdoc />
    public void Before(params INode[] nodes) => InsertBeforeSelf(nodes);

    /// <inheritdoc />
    public void After(params INode[] nodes) => InsertAfterSelf(nodes);

    /// <inheritdoc />
    public void Replace(params INode[] nodes) => ReplaceSelf(nodes);

    /// <inheritdoc />
    public void Remove() => RemoveSelf();

    /// <inheritdoc />
    public override Node Clone(Document owner, Boolean deep) => new DocumentType(owner, Name, PublicIdentifier, SystemIdentifier);
}
