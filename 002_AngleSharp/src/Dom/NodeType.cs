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
    /// A text node.
    /// </summary>
    [DomName("TEXT_NODE")]
    Text = 3,
    /// <summary>
    /// A document.
    /// </summary>
    [DomName("DOCUMENT_NODE")]
    Document = 9,
}
