namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// An element of the DOM tree.
/// </summary>
[DomName("Element")]
public interface IElement : INode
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
}
