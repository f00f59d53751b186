namespace AngleSharp.Dom;

using System;

/// <summary>
/// An attribute: a named value that belongs to at most one element at a time.
/// </summary>
public sealed class Attr : Node, IAttr
{
    private String _value;

    /// <summary>
    /// Creates a new attribute that belongs to no element yet.
    /// </summary>
    /// <param name="namespaceUri">The namespace, if any.</param>
    /// <param name="prefix">The prefix, if any.</param>
    /// <param name="localName">The local name.</param>
    /// <param name="value">The value.</param>
    public Attr(String? namespaceUri, String? prefix, String localName, String value)
        : base(null, NodeType.Attribute)
    {
        NamespaceUri = namespaceUri;
        Prefix = prefix;
        LocalName = localName;
        _value = value;
    }

    /// <inheritdoc />
    public String LocalName { get; }

    /// <inheritdoc />
    public String? NamespaceUri { get; }

    /// <inheritdoc />
    public String? Prefix { get; }

    /// <summary>
    /// Gets the qualified name: the prefix, if any, and the local name.
    /// </summary>
    public String Name => Prefix is null ? LocalName : Prefix + ":" + LocalName;

    /// <summary>
    /// Gets or sets the value. The value of an attribute of an element is changed through the
    /// element, which tells the custom element registry.
    /// </summary>
    public String Value
    {
        get => _value;
        set
        {
            if (Element is { } element)
            {
                element.ChangeAttribute(this, value);
            }
            else
            {
                _value = value;
            }
        }
    }

    /// <inheritdoc />
    public IElement? OwnerElement => Element;

    /// <summary>
    /// Gets true, as every attribute is specified.
    /// </summary>
    public Boolean IsSpecified => true;

    /// <inheritdoc />
    public override String NodeName => Name;

    /// <inheritdoc />
    public override String? NodeValue
    {
        get => Value;
        set => Value = value ?? String.Empty;
    }

    /// <inheritdoc />
    public override String? TextContent
    {
        get => Value;
        set => Value = value ?? String.Empty;
    }

    /// <summary>
    /// The element the attribute belongs to, if any.
    /// </summary>
    internal Element? Element { get; set; }

    /// <summary>
    /// Sets the value without telling anyone; the element calls it when it changes the value.
    /// </summary>
    internal void SetValue(String value) => _value = value;

    /// <inheritdoc />
    public override Node Clone(Document owner, Boolean deep) => new Attr(NamespaceUri, Prefix, LocalName, _value) { Owner = owner };
}
