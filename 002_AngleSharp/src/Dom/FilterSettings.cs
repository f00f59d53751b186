namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The kinds of nodes that a node iterator or tree walker shows.
/// </summary>
[Flags]
public enum FilterSettings : UInt32
{
    /// <summary>
    /// Every kind of node.
    /// </summary>
    [DomName("SHOW_ALL")]
    All = 0xFFFFFFFF,
    /// <summary>
    /// Element nodes.
    /// </summary>
    [DomName("SHOW_ELEMENT")]
    Element = 0x1,
    /// <summary>
    /// Attribute nodes.
    /// </summary>
    [DomName("SHOW_ATTRIBUTE")]
    Attribute = 0x2,
    /// <summary>
    /// Text nodes.
    /// </summary>
    [DomName("SHOW_TEXT")]
    Text = 0x4,
    /// <summary>
    /// CDATA section nodes.
    /// </summary>
    [DomName("SHOW_CDATA_SECTION")]
    CharacterData = 0x8,
    /// <summary>
    /// Entity reference nodes.
    /// </summary>
    [DomName("SHOW_ENTITY_REFERENCE")]
    EntityReference = 0x10,
    /// <summary>
    /// Entity nodes.
    /// </summary>
    [DomName("SHOW_ENTITY")]
    Entity = 0x20,
    /// <summary>
    /// Processing instruction nodes.
    /// </summary>
    [DomName("SHOW_PROCESSING_INSTRUCTION")]
    ProcessingInstruction = 0x40,
    /// <summary>
    /// Comment nodes.
    /// </summary>
    [DomName("SHOW_COMMENT")]
    Comment = 0x80,
    /// <summary>
    /// Document nodes.
    /// </summary>
    [DomName("SHOW_DOCUMENT")]
    Document = 0x100,
    /// <summary>
    /// Document type nodes.
    /// </summary>
    [DomName("SHOW_DOCUMENT_TYPE")]
    DocumentType = 0x200,
    /// <summary>
    /// Document fragment nodes.
    /// </summary>
    [DomName("SHOW_DOCUMENT_FRAGMENT")]
    DocumentFragment = 0x400,
    /// <summary>
    /// Notation nodes.
    /// </summary>
    [DomName("SHOW_NOTATION")]
    Notation = 0x800,
}
