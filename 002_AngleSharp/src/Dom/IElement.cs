namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// An element of the DOM tree.
/// </summary>
[DomName("Element")]
public interface IElement : INode, IParentNode, IChildNode, INonDocumentTypeChildNode
{
    /// <summary>
    /// Gets the namespace of the element, if any.
    /// </summary>
    [DomName("namespaceURI")]
    String? NamespaceUri { get; }

    /// <summary>
    /// Gets the local name of the element.
    /// </summary>
    [DomName("localName")]
    String LocalName { get; }

    /// <summary>
    /// Gets the tokens of the class attribute.
    /// </summary>
    [DomName("classList")]
    [DomSameObject]
    ITokenList ClassList { get; }

    /// <summary>
    /// Checks whether the element has the given attribute.
    /// </summary>
    /// <param name="name">The name of the attribute.</param>
    /// <returns>True, if the attribute is present.</returns>
    [DomName("hasAttribute")]
    Boolean HasAttribute(String name);

    /// <summary>
    /// Sets the given attribute to the given value.
    /// </summary>
    /// <param name="name">The name of the attribute.</param>
    /// <param name="value">The new value.</param>
    [DomName("setAttribute")]
    void SetAttribute(String name, String value);

    /// <summary>
    /// Removes the given attribute, if present.
    /// </summary>
    /// <param name="name">The name of the attribute.</param>
    [DomName("removeAttribute")]
    void RemoveAttribute(String name);

    /// <summary>
    /// Gets the namespace prefix.
    /// </summary>
    [DomName("prefix")]
    String? Prefix { get; }

    /// <summary>
    /// Gets the attributes.
    /// </summary>
    [DomName("attributes")]
    [DomSameObject]
    INamedNodeMap Attributes { get; }

    /// <summary>
    /// Gets or sets the class name.
    /// </summary>
    [DomName("className")]
    String? ClassName { get; set; }

    /// <summary>
    /// Gets or sets the ID.
    /// </summary>
    [DomName("id")]
    String? Id { get; set; }

    /// <summary>
    /// Gets or sets the inner HTML.
    /// </summary>
    [DomName("innerHTML")]
    String InnerHtml { get; set; }

    /// <summary>
    /// Gets or sets the outer HTML.
    /// </summary>
    [DomName("outerHTML")]
    String OuterHtml { get; set; }

    /// <summary>
    /// Gets the tag name.
    /// </summary>
    [DomName("tagName")]
    String TagName { get; }

    /// <summary>
    /// Gets the assigned slot.
    /// </summary>
    [DomName("assignedSlot")]
    IElement? AssignedSlot { get; }

    /// <summary>
    /// Gets or sets the slot.
    /// </summary>
    [DomName("slot")]
    String? Slot { get; set; }

    /// <summary>
    /// Parses the HTML and inserts it at the given position.
    /// </summary>
    [DomName("insertAdjacentHTML")]
    void Insert(AdjacentPosition position, String html);

    /// <summary>
    /// Checks if the attribute of the namespace is there.
    /// </summary>
    [DomName("hasAttributeNS")]
    Boolean HasAttribute(String? namespaceUri, String localName);

    /// <summary>
    /// Returns the value of the attribute.
    /// </summary>
    [DomName("getAttribute")]
    String? GetAttribute(String name);

    /// <summary>
    /// Returns the value of the attribute of the namespace.
    /// </summary>
    [DomName("getAttributeNS")]
    String? GetAttribute(String? namespaceUri, String localName);

    /// <summary>
    /// Sets the value of the attribute of the namespace.
    /// </summary>
    [DomName("setAttributeNS")]
    void SetAttribute(String? namespaceUri, String name, String value);

    /// <summary>
    /// Removes the attribute of the namespace.
    /// </summary>
    [DomName("removeAttributeNS")]
    void RemoveAttribute(String? namespaceUri, String localName);

    /// <summary>
    /// Returns the descendants with all the given classes.
    /// </summary>
    [DomName("getElementsByClassName")]
    IHtmlCollection<IElement> GetElementsByClassName(String classNames);

    /// <summary>
    /// Returns the descendants with the given tag name.
    /// </summary>
    [DomName("getElementsByTagName")]
    IHtmlCollection<IElement> GetElementsByTagName(String tagName);

    /// <summary>
    /// Returns the descendants with the given namespace and tag name.
    /// </summary>
    [DomName("getElementsByTagNameNS")]
    IHtmlCollection<IElement> GetElementsByTagNameNS(String? namespaceUri, String tagName);

    /// <summary>
    /// Checks if the element matches the selectors.
    /// </summary>
    [DomName("matches")]
    Boolean Matches(String selectors);

    /// <summary>
    /// Returns the nearest inclusive ancestor that matches the selectors.
    /// </summary>
    [DomName("closest")]
    IElement? Closest(String selectors);

    /// <summary>
    /// Attaches a shadow root to the element.
    /// </summary>
    [DomName("attachShadow")]
    IShadowRoot AttachShadow(ShadowRootMode mode = ShadowRootMode.Open);

    /// <summary>
    /// Returns the names of the attributes.
    /// </summary>
    [DomName("getAttributeNames")]
    String[] GetAttributeNames();

    /// <summary>
    /// Checks if the element has attributes.
    /// </summary>
    [DomName("hasAttributes")]
    Boolean HasAttributes();

    /// <summary>
    /// Inserts the element at the given position.
    /// </summary>
    [DomName("insertAdjacentElement")]
    IElement? InsertAdjacentElement(String where, IElement element);

    /// <summary>
    /// Inserts the text at the given position.
    /// </summary>
    [DomName("insertAdjacentText")]
    void InsertAdjacentText(String where, String data);

    /// <summary>
    /// Gets if the element is inert.
    /// </summary>
    [DomName("inert")]
    [DomAccessor(Accessors.Getter)]
    Boolean GetInert();

    /// <summary>
    /// Sets if the element is inert.
    /// </summary>
    [DomName("inert")]
    [DomAccessor(Accessors.Setter)]
    void SetInert(Boolean value);

    /// <summary>
    /// Returns the attribute node with the given name.
    /// </summary>
    [DomName("getAttributeNode")]
    IAttr? GetAttributeNode(String name);

    /// <summary>
    /// Returns the attribute node of the namespace.
    /// </summary>
    [DomName("getAttributeNodeNS")]
    IAttr? GetAttributeNode(String? namespaceUri, String localName);

    /// <summary>
    /// Gets the open shadow root of the element.
    /// </summary>
    [DomName("shadowRoot")]
    [DomAccessor(Accessors.Getter)]
    IShadowRoot? GetShadowRoot();

    /// <summary>
    /// Replaces the children by the parsed HTML, shadow roots included.
    /// </summary>
    [DomName("setHTMLUnsafe")]
    void SetHtmlUnsafe(String html);

    /// <summary>
    /// Replaces all children by the given nodes.
    /// </summary>
    [DomName("replaceChildren")]
    void ReplaceChildren(params INode[] nodes);

}
