namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// A node of the DOM tree.
/// </summary>
[DomName("Node")]
public interface INode : IEventTarget
{
    /// <summary>
    /// Gets the base address.
    /// </summary>
    [DomName("baseURI")]
    String BaseUri { get; }

    /// <summary>
    /// Gets the base address as a URL.
    /// </summary>
    Url BaseUrl { get; }

    /// <summary>
    /// Gets the name of the node.
    /// </summary>
    [DomName("nodeName")]
    String NodeName { get; }

    /// <summary>
    /// Gets the child nodes.
    /// </summary>
    [DomName("childNodes")]
    [DomSameObject]
    INodeList ChildNodes { get; }

    /// <summary>
    /// Gets the owner document.
    /// </summary>
    [DomName("ownerDocument")]
    IDocument? Owner { get; }

    /// <summary>
    /// Gets the parent element.
    /// </summary>
    [DomName("parentElement")]
    IElement? ParentElement { get; }

    /// <summary>
    /// Gets the parent node.
    /// </summary>
    [DomName("parentNode")]
    INode? Parent { get; }

    /// <summary>
    /// Gets the first child.
    /// </summary>
    [DomName("firstChild")]
    INode? FirstChild { get; }

    /// <summary>
    /// Gets the last child.
    /// </summary>
    [DomName("lastChild")]
    INode? LastChild { get; }

    /// <summary>
    /// Gets the next sibling.
    /// </summary>
    [DomName("nextSibling")]
    INode? NextSibling { get; }

    /// <summary>
    /// Gets the previous sibling.
    /// </summary>
    [DomName("previousSibling")]
    INode? PreviousSibling { get; }

    /// <summary>
    /// Gets the node type.
    /// </summary>
    [DomName("nodeType")]
    NodeType NodeType { get; }

    /// <summary>
    /// Gets or sets the node value.
    /// </summary>
    [DomName("nodeValue")]
    String? NodeValue { get; set; }

    /// <summary>
    /// Gets or sets the text content.
    /// </summary>
    [DomName("textContent")]
    String? TextContent { get; set; }

    /// <summary>
    /// Gets if the node has children.
    /// </summary>
    [DomName("hasChildNodes")]
    Boolean HasChildNodes { get; }

    /// <summary>
    /// Returns a copy of the node, with its descendants if deep.
    /// </summary>
    [DomName("cloneNode")]
    INode Clone(Boolean deep = true);

    /// <summary>
    /// Checks if the other node is equal to this one.
    /// </summary>
    [DomName("isEqualNode")]
    Boolean Equals(INode? otherNode);

    /// <summary>
    /// Returns the position of the other node relative to this one.
    /// </summary>
    [DomName("compareDocumentPosition")]
    DocumentPositions CompareDocumentPosition(INode otherNode);

    /// <summary>
    /// Merges adjacent text nodes and removes empty ones in the subtree.
    /// </summary>
    [DomName("normalize")]
    void Normalize();

    /// <summary>
    /// Checks if the other node is an inclusive descendant.
    /// </summary>
    [DomName("contains")]
    Boolean Contains(INode? otherNode);

    /// <summary>
    /// Checks if the namespace is the default one.
    /// </summary>
    [DomName("isDefaultNamespace")]
    Boolean IsDefaultNamespace(String? namespaceUri);

    /// <summary>
    /// Returns the namespace of the prefix.
    /// </summary>
    [DomName("lookupNamespaceURI")]
    String? LookupNamespaceUri(String? prefix);

    /// <summary>
    /// Returns the prefix of the namespace.
    /// </summary>
    [DomName("lookupPrefix")]
    String? LookupPrefix(String? namespaceUri);

    /// <summary>
    /// Appends the child and returns it.
    /// </summary>
    [DomName("appendChild")]
    INode AppendChild(INode child);

    /// <summary>
    /// Inserts the node before the reference child and returns it.
    /// </summary>
    [DomName("insertBefore")]
    INode InsertBefore(INode newElement, INode? referenceElement);

    /// <summary>
    /// Removes the child and returns it.
    /// </summary>
    [DomName("removeChild")]
    INode RemoveChild(INode child);

    /// <summary>
    /// Replaces the old child and returns it.
    /// </summary>
    [DomName("replaceChild")]
    INode ReplaceChild(INode newChild, INode oldChild);

    /// <summary>
    /// Checks if the other node is this one.
    /// </summary>
    [DomName("isSameNode")]
    Boolean IsSameNode(INode? otherNode);

    /// <summary>
    /// Returns the root of the tree of the node.
    /// </summary>
    [DomName("getRootNode")]
    INode GetRootNode(GetRootNodeOptions? options = null);

}
