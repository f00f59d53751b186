namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// An entity declared in a document type (legacy).
/// </summary>
[DomName("Entity")]
public class Entity : Node
{
    /// <summary>
    /// Creates a new entity with the given name.
    /// </summary>
    /// <param name="owner">The owner document.</param>
    /// <param name="name">The name.</param>
    public Entity(Document owner, String name)
        : base(owner, NodeType.Entity)
    {
        NodeName = name;
    }

    /// <inheritdoc />
    public override String NodeName { get; }

    /// <summary>
    /// Gets or sets the value of the node.
    /// </summary>
    [DomName("nodeValue")]
    public override String? NodeValue { get; set; }

    /// <summary>
    /// Gets or sets the text of the node.
    /// </summary>
    [DomName("textContent")]
    public override String? TextContent { get; set; }

    /// <summary>
    /// Gets the public identifier.
    /// </summary>
    [DomName("publicId")]
    public String? PublicId { get; init; }

    /// <summary>
    /// Gets the system identifier.
    /// </summary>
    [DomName("systemId")]
    public String? SystemId { get; init; }

    /// <summary>
    /// Gets or sets the name of the notation of an unparsed entity.
    /// </summary>
    [DomName("notationName")]
    public String? NotationName { get; set; }

    /// <summary>
    /// Gets the encoding used when the entity was parsed.
    /// </summary>
    [DomName("inputEncoding")]
    public String? InputEncoding { get; init; }

    /// <summary>
    /// Gets the encoding declared in the text declaration.
    /// </summary>
    [DomName("xmlEncoding")]
    public String? XmlEncoding { get; init; }

    /// <summary>
    /// Gets the version declared in the text declaration.
    /// </summary>
    [DomName("xmlVersion")]
    public String? XmlVersion { get; init; }

    /// <inheritdoc />
    public override Node Clone(Document owner, Boolean deep) => new Entity(owner, NodeName)
    {
        NodeValue = NodeValue, TextContent = TextContent, PublicId = PublicId, SystemId = SystemId, NotationName = NotationName,
        InputEncoding = InputEncoding, XmlEncoding = XmlEncoding, XmlVersion = XmlVersion,
    };
}
