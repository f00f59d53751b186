namespace AngleSharp.Dom;

using AngleSharp.Text;
using System;
using System.Collections.Generic;

/// <summary>
/// An element: a named node with attributes.
/// </summary>
public abstract class Element : Node, IElement
{
    private readonly List<(String Name, String Value)> _attributes = new();
    private TokenList? _classList;

    /// <summary>
    /// Creates a new element.
    /// </summary>
    /// <param name="owner">The owner document.</param>
    /// <param name="localName">The local name.</param>
    /// <param name="prefix">The prefix, if any.</param>
    /// <param name="namespaceUri">The namespace, if any.</param>
    /// <param name="flags">The flags of the element.</param>
    protected Element(Document owner, String localName, String? prefix, String? namespaceUri, NodeFlags flags = NodeFlags.None)
        : base(owner, NodeType.Element, flags)
    {
        LocalName = localName;
        Prefix = prefix;
        NamespaceUri = namespaceUri;
    }

    /// <inheritdoc />
    public String LocalName { get; }

    /// <summary>
    /// Gets the prefix, if any.
    /// </summary>
    public String? Prefix { get; }

    /// <inheritdoc />
    public String? NamespaceUri { get; }

    /// <inheritdoc />
    public ITokenList ClassList => _classList ??= new TokenList(this, "class");

    /// <summary>
    /// Gets the shadow root. This core attaches no shadow trees yet, so it is always null.
    /// </summary>
    public IShadowRoot? ShadowRoot => null;

    /// <summary>
    /// Gets the value of the given attribute.
    /// </summary>
    /// <param name="name">The name of the attribute.</param>
    /// <returns>The value, or null if the attribute is missing.</returns>
    public String? GetAttribute(String name)
    {
        var index = IndexOf(ToAttributeName(name));
        return index < 0 ? null : _attributes[index].Value;
    }

    /// <inheritdoc />
    public Boolean HasAttribute(String name) => IndexOf(ToAttributeName(name)) >= 0;

    /// <inheritdoc />
    public void SetAttribute(String name, String value)
    {
        name = ToAttributeName(name);
        var index = IndexOf(name);
        var oldValue = index < 0 ? null : _attributes[index].Value;

        if (index < 0)
        {
            _attributes.Add((name, value));
        }
        else
        {
            _attributes[index] = (name, value);
        }

        CustomElementRegistry.NotifyAttributeChanged(this, name, oldValue, value, null);
    }

    /// <inheritdoc />
    public void RemoveAttribute(String name)
    {
        name = ToAttributeName(name);
        var index = IndexOf(name);

        if (index >= 0)
        {
            var oldValue = _attributes[index].Value;
            _attributes.RemoveAt(index);
            CustomElementRegistry.NotifyAttributeChanged(this, name, oldValue, null, null);
        }
    }

    /// <summary>
    /// Parses the given HTML as the new contents of the element.
    /// </summary>
    /// <param name="html">The HTML to parse.</param>
    /// <returns>The element with the parsed contents.</returns>
    public abstract IElement ParseSubtree(String html);

    /// <summary>
    /// Copies the is value and the attributes into the target, lets the registry upgrade it, and
    /// then copies the children if deep.
    /// </summary>
    /// <param name="target">The new copy.</param>
    /// <param name="owner">The document that owns the copy.</param>
    /// <param name="deep">True, if the children are copied as well.</param>
    protected void CloneElement(Element target, Document owner, Boolean deep)
    {
        CustomElementRegistry.CopyIsValue(this, target);
        target._attributes.AddRange(_attributes);
        owner.CustomElements?.ElementCloned(target);

        if (deep)
        {
            CloneChildren(target, owner);
        }
    }

    /// <summary>
    /// Names of attributes of HTML elements are ASCII lowercase.
    /// </summary>
    private String ToAttributeName(String name) =>
        NamespaceUri.Is(NamespaceNames.HtmlUri) ? name.ToAsciiLowercase() : name;

    private Int32 IndexOf(String name) => _attributes.FindIndex(m => m.Name.Is(name));
}
