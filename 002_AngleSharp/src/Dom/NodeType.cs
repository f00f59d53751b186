namespace AngleSharp.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The types of DOM nodes.
/// </summary>
public enum NodeType
{
    /// <summary>
    /// An element.
    /// </summary>
    [DomName("ELEMENT_NODE")]
    Element = 1,
    /// <summary>
    /// An attribute.
    /// </summary>
    [DomName("ATTRIBUTE_NODE")]
    Attribute = 2,
    /// <summary>
    /// A text node.
    /// </summary>
    [DomName("TEXT_NODE")]
    Text = 3,
    /// <summary>
    /// An entity (legacy).
    /// </summary>
    [DomName("ENTITY_NODE")]
    Entity = 6,
    /// <summary>
    /// A processing instruction.
    /// </summary>
    [DomName("PROCESSING_INSTRUCTION_NODE")]
    ProcessingInstruction = 7,
    /// <summary>
    /// A comment.
    /// </summary>
    [DomName("COMMENT_NODE")]
    Comment = 8,
    /// <summary>
    /// A document.
    /// </summary>
    [DomName("DOCUMENT_NODE")]
    Document = 9,
    /// <summary>
    /// A document type.
    /// </summary>
    [DomName("DOCUMENT_TYPE_NODE")]
    DocumentType = 10,
    /// <summary>
    /// A document fragment.
    /// </summary>
    [DomName("DOCUMENT_FRAGMENT_NODE")]
    DocumentFragment = 11,
    /// <summary>
    /// A notation (legacy).
    /// </summary>
    [DomName("NOTATION_NODE")]
    Notation = 12,
}
