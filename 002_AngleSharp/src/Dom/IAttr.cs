namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// An attribute of an element.
/// </summary>
[DomName("Attr")]
public interface IAttr : INode
{
    /// <summary>
    /// Gets the local name.
    /// </summary>
    [DomName("localName")]
    String LocalName { get; }

    /// <summary>
    /// Gets the name.
    /// </summary>
    [DomName("name")]
    String Name { get; }

    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    [DomName("value")]
    String Value { get; set; }

    /// <summary>
    /// Gets the namespace.
    /// </summary>
    [DomName("namespaceURI")]
    String? NamespaceUri { get; }

    /// <summary>
    /// Gets the namespace prefix.
    /// </summary>
    [DomName("prefix")]
    String? Prefix { get; }

    /// <summary>
    /// Gets the element that owns the attribute.
    /// </summary>
    [DomName("ownerElement")]
    IElement? OwnerElement { get; }

    /// <summary>
    /// Gets the specified flag.
    /// </summary>
    [DomName("specified")]
    Boolean IsSpecified { get; }
}
