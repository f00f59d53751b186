namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;
using System.Collections.Generic;

/// <summary>
/// The attributes of an element.
/// </summary>
[DomName("NamedNodeMap")]
public interface INamedNodeMap : IEnumerable<IAttr>
{
    /// <summary>
    /// Gets the attribute at the given index.
    /// </summary>
    [DomName("item")]
    IAttr? this[Int32 index] { get; }

    /// <summary>
    /// Gets the attribute with the given name.
    /// </summary>
    [DomName("getNamedItem")]
    IAttr? this[String name] { get; }

    /// <summary>
    /// Gets the number of entries.
    /// </summary>
    [DomName("length")]
    Int32 Length { get; }

    /// <summary>
    /// Returns the attribute with the given name.
    /// </summary>
    [DomName("getNamedItem")]
    IAttr? GetNamedItem(String name);

    /// <summary>
    /// Returns the attribute with the given namespace and local name.
    /// </summary>
    [DomName("getNamedItemNS")]
    IAttr? GetNamedItem(String? namespaceUri, String localName);

    /// <summary>
    /// Adds the attribute and returns the replaced one.
    /// </summary>
    [DomName("setNamedItem")]
    IAttr? SetNamedItem(IAttr item);

    /// <summary>
    /// Adds the attribute by its namespace and returns the replaced one.
    /// </summary>
    [DomName("setNamedItemNS")]
    IAttr? SetNamedItemWithNamespaceUri(IAttr item);

    /// <summary>
    /// Removes the attribute with the given name.
    /// </summary>
    [DomName("removeNamedItem")]
    IAttr RemoveNamedItem(String name);

    /// <summary>
    /// Removes the attribute with the given namespace and local name.
    /// </summary>
    [DomName("removeNamedItemNS")]
    IAttr RemoveNamedItem(String? namespaceUri, String localName);
}
