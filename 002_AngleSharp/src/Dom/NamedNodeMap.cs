namespace AngleSharp.Dom;

using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The attributes of an element, as a live view.
/// </summary>
public sealed class NamedNodeMap : INamedNodeMap
{
    private readonly Element _element;

    internal NamedNodeMap(Element element)
    {
        _element = element;
    }

    /// <summary>
    /// Gets the attribute at the index, or null if outside the map.
    /// </summary>
    /// <param name="index">The zero-based index.</param>
    public IAttr? this[Int32 index] => index >= 0 && index < Length ? _element.AttributeList[index] : null;

    /// <summary>
    /// Gets the first attribute with the qualified name, if any.
    /// </summary>
    /// <param name="name">The qualified name.</param>
    public IAttr? this[String name] => GetNamedItem(name);

    /// <summary>
    /// Gets the number of attributes.
    /// </summary>
    public Int32 Length => _element.AttributeList.Count;

    /// <summary>
    /// Enumerates the attributes in their order on the element.
    /// </summary>
    public IEnumerator<IAttr> GetEnumerator() => _element.AttributeList.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    /// <inheritdoc />
    public IAttr? GetNamedItem(String name) => _element.GetAttributeNode(name);

    /// <inheritdoc />
    public IAttr? GetNamedItem(String? namespaceUri, String localName) => _element.GetAttributeNode(namespaceUri, localName);

    /// <inheritdoc />
    public IAttr? SetNamedItem(IAttr item) => _element.SetAttributeNode((Attr)item);

    /// <inheritdoc />
    public IAttr? SetNamedItemWithNamespaceUri(IAttr item) => _element.SetAttributeNode((Attr)item);

    /// <inheritdoc />
    public IAttr RemoveNamedItem(String name) =>
        _element.RemoveAttributeNode(_element.GetAttributeNode(name) as Attr ?? throw new DomException(DomError.NotFound));

    /// <inheritdoc />
    public IAttr RemoveNamedItem(String? namespaceUri, String localName) =>
        _element.RemoveAttributeNode(_element.GetAttributeNode(namespaceUri, localName) as Attr ?? throw new DomException(DomError.NotFound));
}
