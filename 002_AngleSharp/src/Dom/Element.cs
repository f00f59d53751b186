namespace AngleSharp.Dom;

using AngleSharp.Text;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// An element: a named node with attributes.
/// </summary>
public abstract partial class Element : Node, IElement
{
    /// <summary>
    /// The names of the HTML elements that may host a shadow root, besides custom elements.
    /// </summary>
    private static readonly HashSet<String> ShadowHostNames = new(StringComparer.Ordinal)
    {
        "article", "aside", "blockquote", "body", "div", "footer", "h1", "h2", "h3", "h4", "h5",
        "h6", "header", "main", "nav", "p", "section", "span",
    };

    private readonly List<Attr> _attributes = new();
    private TokenList? _classList;
    private NamedNodeMap? _attributeMap;
    private ShadowRoot? _shadowRoot;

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
    /// Gets the shadow root, whatever its mode, if one is attached.
    /// </summary>
    public IShadowRoot? ShadowRoot => _shadowRoot;

    /// <summary>
    /// Gets the attributes in their order.
    /// </summary>
    internal IReadOnlyList<Attr> AttributeList => _attributes;

    /// <inheritdoc />
    public INamedNodeMap Attributes => _attributeMap ??= new NamedNodeMap(this);

    /// <summary>
    /// Gets or sets the class attribute.
    /// </summary>
    public String? ClassName
    {
        get => GetAttribute("class") ?? String.Empty;
        set => SetAttribute("class", value ?? String.Empty);
    }

    /// <summary>
    /// Gets or sets the id attribute.
    /// </summary>
    public String? Id
    {
        get => GetAttribute("id") ?? String.Empty;
        set => SetAttribute("id", value ?? String.Empty);
    }

    /// <summary>
    /// Gets or sets the slot attribute.
    /// </summary>
    public String? Slot
    {
        get => GetAttribute("slot") ?? String.Empty;
        set => SetAttribute("slot", value ?? String.Empty);
    }

    /// <summary>
    /// Gets the qualified name, in ASCII uppercase for HTML elements.
    /// </summary>
    public String TagName
    {
        get
        {
            var name = Prefix is null ? LocalName : Prefix + ":" + LocalName;
            return NamespaceUri.Is(NamespaceNames.HtmlUri) ?
                String.Create(name.Length, name, static (chars, source) =>
                {
                    for (var i = 0; i < source.Length; i++)
                    {
                        chars[i] = Char.IsAsciiLetterLower(source[i]) ? (Char)(source[i] - 32) : source[i];
                    }
                }) : name;
        }
    }

    /// <inheritdoc />
    public override String NodeName => TagName;

    /// <inheritdoc />
    public IElement? AssignedSlot => FindAssignedSlot();

    /// <inheritdoc />
    public IHtmlCollection<IElement> Children => GetChildElements();

    /// <inheritdoc />
    public IElement? FirstElementChild => GetFirstElementChild();

    /// <inheritdoc />
    public IElement? LastElementChild => GetLastElementChild();

    /// <inheritdoc />
    public Int32 ChildElementCount => GetChildElementCount();

    /// <inheritdoc />
    public IElement? NextElementSibling => GetNextElementSibling();

    /// <inheritdoc />
    public IElement? PreviousElementSibling => GetPreviousElementSibling();

    /// <inheritdoc />
    public void Append(params INode[] nodes) => AppendNodes(nodes);

    /// <inheritdoc />
    public void Prepend(params INode[] nodes) => PrependNodes(nodes);

    /// <inheritdoc />
    public void ReplaceChildren(params INode[] nodes) => ReplaceChildNodes(nodes);

    /// <inheritdoc />
    public void Before(params INode[] nodes) => InsertBeforeSelf(nodes);

    /// <inheritdoc />
    public void After(params INode[] nodes) => InsertAfterSelf(nodes);

    /// <inheritdoc />
    public void Replace(params INode[] nodes) => ReplaceSelf(nodes);

    /// <inheritdoc />
    public void Remove() => RemoveSelf();

    /// <summary>
    /// Gets the open shadow root, if any.
    /// </summary>
    public IShadowRoot? GetShadowRoot() => _shadowRoot is { Mode: ShadowRootMode.Open } ? _shadowRoot : null;

    /// <summary>
    /// Attaches a shadow root to an element that may host one: a valid custom element name or
    /// one of the HTML elements allowed to, in the HTML namespace, with no shadow root yet.
    /// </summary>
    /// <param name="mode">The mode of the shadow root.</param>
    /// <returns>The new shadow root.</returns>
    public IShadowRoot AttachShadow(ShadowRootMode mode = ShadowRootMode.Open)
    {
        if (!NamespaceUri.Is(NamespaceNames.HtmlUri) ||
            !(ShadowHostNames.Contains(LocalName) || CustomElementRegistry.IsValidName(LocalName)) ||
            _shadowRoot is not null)
        {
            throw new DomException(DomError.NotSupported);
        }

        return _shadowRoot = new ShadowRoot(this, mode);
    }

    /// <summary>
    /// Gets if the inert attribute is there.
    /// </summary>
    public Boolean GetInert() => HasAttribute("inert");

    /// <summary>
    /// Sets or removes the inert attribute.
    /// </summary>
    public void SetInert(Boolean value)
    {
        if (value)
        {
            SetAttribute("inert", String.Empty);
        }
        else
        {
            RemoveAttribute("inert");
        }
    }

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

    /// <summary>
    /// Sets the attribute of the name, which must be an XML name, to the value; a new one has no
    /// namespace.
    /// </summary>
    /// <param name="name">The name of the attribute.</param>
    /// <param name="value">The new value.</param>
    public void SetAttribute(String name, String value)
    {
        if (!name.IsXmlName())
        {
            throw new DomException(DomError.InvalidCharacter);
        }

        name = ToAttributeName(name);
        var index = IndexOf(name);

        if (index < 0)
        {
            AppendAttribute(new Attr(null, null, name, value));
        }
        else
        {
            ChangeAttribute(_attributes[index], value);
        }
    }

    /// <inheritdoc />
    public void RemoveAttribute(String name)
    {
        name = ToAttributeName(name);
        var index = IndexOf(name);

        if (index >= 0)
        {
            RemoveAttributeNode(_attributes[index]);
        }
    }

    /// <inheritdoc />
    public Boolean HasAttribute(String? namespaceUri, String localName) => FindAttribute(namespaceUri, localName) is not null;

    /// <inheritdoc />
    public String? GetAttribute(String? namespaceUri, String localName) => FindAttribute(namespaceUri, localName)?.Value;

    /// <summary>
    /// Sets the attribute of the namespace and qualified name to the value. The name must be a
    /// qualified name that fits the namespace: a prefix needs a namespace, xml the XML one, and
    /// xmlns goes with the XMLNS namespace only.
    /// </summary>
    /// <param name="namespaceUri">The namespace, null or empty for none.</param>
    /// <param name="name">The qualified name.</param>
    /// <param name="value">The new value.</param>
    public void SetAttribute(String? namespaceUri, String name, String value)
    {
        var (ns, prefix, localName) = Document.ValidateAndExtract(namespaceUri, name);

        if (FindAttribute(ns, localName) is { } attr)
        {
            ChangeAttribute(attr, value);
        }
        else
        {
            AppendAttribute(new Attr(ns, prefix, localName, value));
        }
    }

    /// <inheritdoc />
    public void RemoveAttribute(String? namespaceUri, String localName)
    {
        if (FindAttribute(namespaceUri, localName) is { } attr)
        {
            RemoveAttributeNode(attr);
        }
    }

    /// <inheritdoc />
    public String[] GetAttributeNames() => _attributes.Select(m => m.Name).ToArray();

    /// <inheritdoc />
    public Boolean HasAttributes() => _attributes.Count > 0;

    /// <inheritdoc />
    public IAttr? GetAttributeNode(String name)
    {
        var index = IndexOf(ToAttributeName(name));
        return index < 0 ? null : _attributes[index];
    }

    /// <inheritdoc />
    public IAttr? GetAttributeNode(String? namespaceUri, String localName) => FindAttribute(namespaceUri, localName);

    /// <summary>
    /// Returns the descendant elements that have all the classes, as a live collection; no
    /// classes give none.
    /// </summary>
    /// <param name="classNames">The classes, separated by ASCII whitespace.</param>
    /// <returns>The collection.</returns>
    public IHtmlCollection<IElement> GetElementsByClassName(String classNames) =>
        FindElementsByClassName(classNames);

    /// <summary>
    /// Returns the descendant elements with the qualified name, in ASCII lowercase for HTML
    /// elements, or all for "*", as a live collection.
    /// </summary>
    /// <param name="tagName">The qualified name.</param>
    /// <returns>The collection.</returns>
    public IHtmlCollection<IElement> GetElementsByTagName(String tagName) =>
        FindElementsByTagName(tagName);

    /// <summary>
    /// Returns the descendant elements with the namespace and local name, where "*" stands for
    /// any, as a live collection.
    /// </summary>
    /// <param name="namespaceUri">The namespace, null or empty for none.</param>
    /// <param name="tagName">The local name.</param>
    /// <returns>The collection.</returns>
    public IHtmlCollection<IElement> GetElementsByTagNameNS(String? namespaceUri, String tagName) =>
        FindElementsByTagName(namespaceUri, tagName);

    /// <summary>
    /// Checks if the element matches the selectors, with itself as the scope.
    /// </summary>
    /// <param name="selectors">The selectors, read by the context's ICssSelectorParser.</param>
    /// <returns>True if the element matches.</returns>
    public Boolean Matches(String selectors) => ParseSelectors(selectors).Match(this, this);

    /// <summary>
    /// Returns the nearest inclusive ancestor that matches the selectors, with this element as
    /// the scope.
    /// </summary>
    /// <param name="selectors">The selectors, read by the context's ICssSelectorParser.</param>
    /// <returns>The element, or null if none matches.</returns>
    public IElement? Closest(String selectors)
    {
        var selector = ParseSelectors(selectors);
        IElement? element = this;

        while (element is not null && !selector.Match(element, this))
        {
            element = element.ParentElement;
        }

        return element;
    }

    /// <summary>
    /// Returns the first descendant element that matches the selectors, with this element as the
    /// scope.
    /// </summary>
    /// <param name="selectors">The selectors, read by the context's ICssSelectorParser.</param>
    /// <returns>The element, or null if none matches.</returns>
    public IElement? QuerySelector(String selectors) => FindElementBySelectors(selectors, this);

    /// <summary>
    /// Returns the descendant elements that match the selectors, in tree order, with this
    /// element as the scope.
    /// </summary>
    /// <param name="selectors">The selectors, read by the context's ICssSelectorParser.</param>
    /// <returns>A static collection.</returns>
    public IHtmlCollection<IElement> QuerySelectorAll(String selectors) => FindElementsBySelectors(selectors, this);

    /// <summary>
    /// Inserts the element before this one, as its first or last child, or after it.
    /// </summary>
    /// <param name="where">beforebegin, afterbegin, beforeend or afterend, in any case.</param>
    /// <param name="element">The element to insert.</param>
    /// <returns>The inserted element, or null without a parent where one is needed.</returns>
    public IElement? InsertAdjacentElement(String where, IElement element) => (IElement?)InsertAdjacent(where, element);

    /// <summary>
    /// Inserts a new text node before this element, as its first or last child, or after it.
    /// </summary>
    /// <param name="where">beforebegin, afterbegin, beforeend or afterend, in any case.</param>
    /// <param name="data">The text.</param>
    public void InsertAdjacentText(String where, String data) => InsertAdjacent(where, new TextNode(Owner!, data));

    /// <summary>
    /// Adds the attribute, or puts it in place of the one with its namespace and local name.
    /// </summary>
    /// <param name="attr">The attribute, which may belong to no other element.</param>
    /// <returns>The replaced attribute, if any.</returns>
    internal Attr? SetAttributeNode(Attr attr)
    {
        if (attr.Element is not null && attr.Element != this)
        {
            throw new DomException(DomError.InUse);
        }

        var oldAttr = FindAttribute(attr.NamespaceUri, attr.LocalName);

        if (oldAttr == attr)
        {
            return attr;
        }
        else if (oldAttr is not null)
        {
            _attributes[_attributes.IndexOf(oldAttr)] = attr;
            oldAttr.Element = null;
            attr.Element = this;
            attr.Owner = Owner;
            CustomElementRegistry.NotifyAttributeChanged(this, attr.LocalName, oldAttr.Value, attr.Value, attr.NamespaceUri);
        }
        else
        {
            AppendAttribute(attr);
        }

        return oldAttr;
    }

    /// <summary>
    /// Removes the attribute of this element.
    /// </summary>
    /// <param name="attr">The attribute to remove.</param>
    /// <returns>The removed attribute.</returns>
    internal Attr RemoveAttributeNode(Attr attr)
    {
        _attributes.Remove(attr);
        attr.Element = null;
        CustomElementRegistry.NotifyAttributeChanged(this, attr.LocalName, attr.Value, null, attr.NamespaceUri);
        return attr;
    }

    /// <summary>
    /// Changes the value of the attribute of this element, and tells the registry.
    /// </summary>
    /// <param name="attr">The attribute.</param>
    /// <param name="value">The new value.</param>
    internal void ChangeAttribute(Attr attr, String value)
    {
        var oldValue = attr.Value;
        attr.SetValue(value);
        CustomElementRegistry.NotifyAttributeChanged(this, attr.LocalName, oldValue, value, attr.NamespaceUri);
    }

    /// <summary>
    /// The element's own steps for a change of one of its attributes; none here.
    /// </summary>
    internal virtual void AttributeChanged(String localName, String? oldValue, String? newValue, String? namespaceUri)
    {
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
        target._attributes.AddRange(_attributes.Select(m => new Attr(m.NamespaceUri, m.Prefix, m.LocalName, m.Value) { Element = target, Owner = owner }));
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

    private Attr? FindAttribute(String? namespaceUri, String localName)
    {
        namespaceUri = String.IsNullOrEmpty(namespaceUri) ? null : namespaceUri;
        return _attributes.Find(m => m.NamespaceUri.Is(namespaceUri) && m.LocalName.Is(localName));
    }

    /// <summary>
    /// Appends the new attribute to this element, and tells the registry.
    /// </summary>
    private void AppendAttribute(Attr attr)
    {
        _attributes.Add(attr);
        attr.Element = this;
        attr.Owner = Owner;
        CustomElementRegistry.NotifyAttributeChanged(this, attr.LocalName, null, attr.Value, attr.NamespaceUri);
    }

    /// <summary>
    /// Inserts the node at the position named by where, and returns it; null if the position
    /// is beside this element and it has no parent.
    /// </summary>
    private INode? InsertAdjacent(String where, INode node) => where.ToAsciiLowercase() switch
    {
        "beforebegin" => Parent?.InsertBefore(node, this),
        "afterbegin" => InsertBefore(node, FirstChild),
        "beforeend" => AppendChild(node),
        "afterend" => Parent?.InsertBefore(node, NextSibling),
        _ => throw new DomException(DomError.Syntax),
    };
}
