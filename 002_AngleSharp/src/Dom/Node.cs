namespace AngleSharp.Dom;

using AngleSharp.Css.Dom;
using AngleSharp.Css.Parser;
using AngleSharp.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

/// <summary>
/// A node of the DOM tree: it knows its owner document, its parent and its children.
/// </summary>
public abstract class Node : EventTarget, INode
{
    private HtmlCollection<IElement>? _children;

    /// <summary>
    /// Creates a new node.
    /// </summary>
    /// <param name="owner">The owner document, null for a document itself.</param>
    /// <param name="type">The type of the node.</param>
    /// <param name="flags">The flags of the node.</param>
    protected Node(Document? owner, NodeType type, NodeFlags flags = NodeFlags.None)
    {
        Owner = owner;
        NodeType = type;
        Flags = flags;
    }

    /// <summary>
    /// Gets the document that owns the node, null for a document.
    /// </summary>
    public Document? Owner { get; internal set; }

    /// <summary>
    /// Gets the parent node, if any.
    /// </summary>
    public Node? Parent { get; private set; }

    /// <summary>
    /// Gets the children of the node.
    /// </summary>
    public NodeList ChildNodes { get; } = new();

    /// <summary>
    /// Gets the type of the node.
    /// </summary>
    public NodeType NodeType { get; }

    /// <summary>
    /// Gets the flags of the node.
    /// </summary>
    public NodeFlags Flags { get; }

    /// <summary>
    /// Gets the browsing context of the owner document.
    /// </summary>
    public virtual IBrowsingContext Context => Owner!.Context;

    /// <summary>
    /// The document of the node: the document itself or its owner.
    /// </summary>
    private Document NodeDocument => this as Document ?? Owner!;

    IDocument? INode.Owner => Owner;

    INode? INode.Parent => Parent;

    INodeList INode.ChildNodes => ChildNodes;

    /// <summary>
    /// Gets the base address of the node's document: the href of its first HTML base element
    /// that has one, resolved against the document's address, else that address. An attribute
    /// of no element has about:blank.
    /// </summary>
    public String BaseUri
    {
        get
        {
            if ((this as Document ?? Owner) is not { } document)
            {
                return "about:blank";
            }

            var address = ((IDocument)document).Url;
            var href = document.GetDescendants().OfType<Element>().FirstOrDefault(m =>
                m.NamespaceUri.Is(NamespaceNames.HtmlUri) && m.LocalName.Is("base") && m.HasAttribute("href"))?.GetAttribute("href");
            var url = href is null ? null : new Url(new Url(address), href);
            return url is { IsInvalid: false, IsRelative: false } ? url.Href : address;
        }
    }

    /// <inheritdoc />
    public Url BaseUrl => new(BaseUri);

    /// <summary>
    /// Gets the name of the node; the node types with a fixed name give it here.
    /// </summary>
    public virtual String NodeName => NodeType switch
    {
        NodeType.Text => "#text",
        NodeType.Comment => "#comment",
        NodeType.Document => "#document",
        NodeType.DocumentFragment => "#document-fragment",
        _ => String.Empty,
    };

    /// <summary>
    /// Gets or sets the value of the node: null, unless the node holds data.
    /// </summary>
    public virtual String? NodeValue
    {
        get => null;
        set { }
    }

    /// <summary>
    /// Gets or sets the text: for elements and fragments the data of the descendant text nodes,
    /// which setting replaces all children by a single text node; null for the other nodes that
    /// hold no data, whose setting changes nothing.
    /// </summary>
    public virtual String? TextContent
    {
        get => NodeType is NodeType.Element or NodeType.DocumentFragment ?
            String.Concat(GetDescendants().OfType<TextNode>().Select(m => m.Data)) : null;
        set
        {
            if (NodeType is NodeType.Element or NodeType.DocumentFragment)
            {
                ReplaceAll(String.IsNullOrEmpty(value) ? null : new TextNode(NodeDocument, value));
            }
        }
    }

    /// <summary>
    /// Gets if the node has children.
    /// </summary>
    public Boolean HasChildNodes => ChildNodes.Length > 0;

    /// <summary>
    /// Gets the parent, if it is an element.
    /// </summary>
    public IElement? ParentElement => Parent as Element;

    /// <summary>
    /// Gets the first child, if any.
    /// </summary>
    public INode? FirstChild => ChildNodes.Length > 0 ? ChildNodes[0] : null;

    /// <summary>
    /// Gets the last child, if any.
    /// </summary>
    public INode? LastChild => ChildNodes.Length > 0 ? ChildNodes[ChildNodes.Length - 1] : null;

    /// <summary>
    /// Gets the sibling after the node, if any.
    /// </summary>
    public INode? NextSibling => GetSibling(1);

    /// <summary>
    /// Gets the sibling before the node, if any.
    /// </summary>
    public INode? PreviousSibling => GetSibling(-1);

    /// <summary>
    /// Returns a copy of the node in its document, with copies of its descendants if deep.
    /// </summary>
    /// <param name="deep">True, if the children are copied as well.</param>
    /// <returns>The copy.</returns>
    public INode Clone(Boolean deep = true) => Clone((this as Document ?? Owner)!, deep);

    /// <summary>
    /// Checks if the other node is equal: of the same type with the same data, attributes and
    /// equal children in the same order.
    /// </summary>
    /// <param name="otherNode">The node to compare with.</param>
    /// <returns>True, if both nodes are equal.</returns>
    public Boolean Equals(INode? otherNode)
    {
        if (otherNode is not Node other || other.NodeType != NodeType || other.ChildNodes.Length != ChildNodes.Length)
        {
            return false;
        }

        var sameData = (this, other) switch
        {
            (DocumentType a, DocumentType b) => a.Name.Is(b.Name) && a.PublicIdentifier.Is(b.PublicIdentifier) && a.SystemIdentifier.Is(b.SystemIdentifier),
            (Element a, Element b) => a.NamespaceUri.Is(b.NamespaceUri) && a.Prefix.Is(b.Prefix) && a.LocalName.Is(b.LocalName) &&
                a.AttributeList.Count == b.AttributeList.Count &&
                a.AttributeList.All(m => b.AttributeList.Any(n => n.Equals(m))),
            (Attr a, Attr b) => a.NamespaceUri.Is(b.NamespaceUri) && a.LocalName.Is(b.LocalName) && a.Value.Is(b.Value),
            (ProcessingInstruction a, ProcessingInstruction b) => a.Target.Is(b.Target) && a.Data.Is(b.Data),
            (CharacterData a, CharacterData b) => a.Data.Is(b.Data),
            _ => true,
        };

        if (!sameData)
        {
            return false;
        }

        for (var i = 0; i < ChildNodes.Length; i++)
        {
            if (!ChildNodes[i].Equals(other.ChildNodes[i]))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Checks if the other node is this one.
    /// </summary>
    /// <param name="otherNode">The node to compare with.</param>
    /// <returns>True, if it is the same node.</returns>
    public Boolean IsSameNode(INode? otherNode) => ReferenceEquals(this, otherNode);

    /// <summary>
    /// Returns the position of the other node relative to this one. Attributes count as placed
    /// right after their element; nodes of different trees are disconnected, in an order that
    /// stays the same for the same pair.
    /// </summary>
    /// <param name="otherNode">The node to compare with.</param>
    /// <returns>The flags of the relative position.</returns>
    public DocumentPositions CompareDocumentPosition(INode otherNode)
    {
        if (ReferenceEquals(this, otherNode))
        {
            return DocumentPositions.Same;
        }

        Node? node1 = (Node)otherNode;
        Node? node2 = this;
        var attr1 = node1 as Attr;
        var attr2 = node2 as Attr;

        if (attr1 is not null)
        {
            node1 = attr1.Element;
        }

        if (attr2 is not null)
        {
            node2 = attr2.Element;

            if (attr1 is not null && node1 is not null && node1 == node2)
            {
                foreach (var attr in attr2.Element!.AttributeList)
                {
                    if (attr == attr1)
                    {
                        return DocumentPositions.ImplementationSpecific | DocumentPositions.Preceding;
                    }
                    else if (attr == attr2)
                    {
                        return DocumentPositions.ImplementationSpecific | DocumentPositions.Following;
                    }
                }
            }
        }

        if (node1 is null || node2 is null || node1.GetRoot() != node2.GetRoot())
        {
            var order = RuntimeHelpers.GetHashCode(node1 ?? otherNode) < RuntimeHelpers.GetHashCode(node2 ?? this) ?
                DocumentPositions.Preceding : DocumentPositions.Following;
            return DocumentPositions.Disconnected | DocumentPositions.ImplementationSpecific | order;
        }

        if ((attr1 is null && node1.Contains(node2) && node1 != node2) || (node1 == node2 && attr2 is not null))
        {
            return DocumentPositions.Contains | DocumentPositions.Preceding;
        }

        if ((attr2 is null && node2.Contains(node1) && node1 != node2) || (node1 == node2 && attr1 is not null))
        {
            return DocumentPositions.ContainedBy | DocumentPositions.Following;
        }

        return IsPreceding(node1, node2) ? DocumentPositions.Preceding : DocumentPositions.Following;
    }

    /// <summary>
    /// Checks if the other node is an inclusive descendant of this one.
    /// </summary>
    /// <param name="otherNode">The node to look for.</param>
    /// <returns>True, if the node is this one or below it.</returns>
    public Boolean Contains(INode? otherNode)
    {
        for (var node = otherNode as Node; node is not null; node = node.Parent)
        {
            if (node == this)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Removes the empty text nodes of the subtree and merges each run of adjacent text nodes
    /// into the first of them.
    /// </summary>
    public void Normalize()
    {
        foreach (var text in GetDescendants().OfType<TextNode>().ToArray())
        {
            // A node merged into an earlier one has already left the tree.
            if (text.Parent is not { } parent)
            {
                continue;
            }
            else if (text.Length == 0)
            {
                parent.RemoveChild(text);
                continue;
            }

            var data = new StringBuilder(text.Data);

            while (text.GetSibling(1) is TextNode next)
            {
                data.Append(next.Data);
                parent.RemoveChild(next);
            }

            text.Data = data.ToString();
        }
    }

    /// <summary>
    /// Checks if the namespace is the default namespace at the node.
    /// </summary>
    /// <param name="namespaceUri">The namespace to check.</param>
    /// <returns>True, if the namespace of no prefix is that namespace.</returns>
    public Boolean IsDefaultNamespace(String? namespaceUri) =>
        LocateNamespace(null).Is(String.IsNullOrEmpty(namespaceUri) ? null : namespaceUri);

    /// <summary>
    /// Returns the namespace that the prefix stands for at the node.
    /// </summary>
    /// <param name="prefix">The prefix, null or empty for the default namespace.</param>
    /// <returns>The namespace, if any.</returns>
    public String? LookupNamespaceUri(String? prefix) =>
        LocateNamespace(String.IsNullOrEmpty(prefix) ? null : prefix);

    /// <summary>
    /// Returns a prefix that stands for the namespace at the node.
    /// </summary>
    /// <param name="namespaceUri">The namespace.</param>
    /// <returns>The prefix, if any.</returns>
    public String? LookupPrefix(String? namespaceUri)
    {
        if (String.IsNullOrEmpty(namespaceUri))
        {
            return null;
        }

        for (var element = GetLookupElement(); element is not null; element = element.Parent as Element)
        {
            if (element.NamespaceUri.Is(namespaceUri) && element.Prefix is not null)
            {
                return element.Prefix;
            }

            var declaration = element.AttributeList.FirstOrDefault(m => m.Prefix.Is("xmlns") && m.Value.Is(namespaceUri));

            if (declaration is not null)
            {
                return declaration.LocalName;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the root: with composed set, the root beyond the hosts of shadow roots.
    /// </summary>
    /// <param name="options">The options, if any.</param>
    /// <returns>The root of the node.</returns>
    public INode GetRootNode(GetRootNodeOptions? options = null)
    {
        var root = this.GetRoot();

        while (options?.IsComposed == true && root is ShadowRoot shadowRoot)
        {
            root = shadowRoot.Host.GetRoot();
        }

        return root;
    }

    /// <summary>
    /// Appends the node as the last child. A node with a parent is removed from it first, and a
    /// node of another document is adopted into this one.
    /// </summary>
    /// <param name="child">The node to append.</param>
    /// <returns>The appended node.</returns>
    public INode AppendChild(INode child) => InsertBefore(child, null);

    /// <summary>
    /// Inserts the node before the reference child, or as the last child if there is none; a
    /// fragment gives its children instead. A node with a parent is removed from it first, and
    /// a node of another document is adopted into this one.
    /// </summary>
    /// <param name="newElement">The node to insert.</param>
    /// <param name="referenceElement">The child to insert before, if any.</param>
    /// <returns>The inserted node.</returns>
    public INode InsertBefore(INode newElement, INode? referenceElement)
    {
        var node = (Node)newElement;
        var child = (Node?)referenceElement;
        EnsureValidity(node, child, false);

        if (child == node)
        {
            child = node.GetSibling(1);
        }

        Insert(node, child);
        return node;
    }

    /// <summary>
    /// Replaces the child by the node, or by the children of a fragment.
    /// </summary>
    /// <param name="newChild">The node to insert.</param>
    /// <param name="oldChild">The child to replace.</param>
    /// <returns>The replaced child.</returns>
    public INode ReplaceChild(INode newChild, INode oldChild)
    {
        var node = (Node)newChild;
        var child = (Node)oldChild;
        EnsureValidity(node, child, true);
        var reference = child.GetSibling(1);

        if (reference == node)
        {
            reference = node.GetSibling(1);
        }

        RemoveChild(child);
        Insert(node, reference);
        return child;
    }

    /// <summary>
    /// Removes the given child.
    /// </summary>
    /// <param name="child">The child to remove.</param>
    /// <returns>The removed node.</returns>
    public INode RemoveChild(INode child)
    {
        var node = (Node)child;

        if (node.Parent != this)
        {
            throw new DomException(DomError.NotFound);
        }

        // Only a node that was connected gets disconnected by its removal.
        var wasConnected = node.IsConnected();
        ChildNodes.Remove(node);
        node.Parent = null;
        ChildChanged(node);

        if (wasConnected && NodeDocument.CustomElements is { HasDefinitions: true } registry)
        {
            registry.NodeRemoved(node);
        }

        return node;
    }

    /// <summary>
    /// Creates a copy of the node.
    /// </summary>
    /// <param name="owner">The document that owns the copy.</param>
    /// <param name="deep">True, if the children are copied as well.</param>
    /// <returns>The copy.</returns>
    public abstract Node Clone(Document owner, Boolean deep);

    /// <summary>
    /// Appends deep copies of the children to the target.
    /// </summary>
    /// <param name="target">The copy that gets the children.</param>
    /// <param name="owner">The document that owns the copies.</param>
    protected void CloneChildren(Node target, Document owner)
    {
        foreach (var child in ChildNodes)
        {
            target.AppendChild(child.Clone(owner, true));
        }
    }

    /// <summary>
    /// Inserts the node, or the children of a fragment, before the child, through the one path
    /// that tells the registry of every inserted node.
    /// </summary>
    private void Insert(Node node, Node? child)
    {
        var document = NodeDocument;
        var nodes = node.NodeType == NodeType.DocumentFragment ? node.ChildNodes.ToArray() : new[] { node };

        foreach (var item in nodes)
        {
            item.Parent?.RemoveChild(item);

            if (item.Owner is { } oldDocument && oldDocument != document)
            {
                Adopt(item, oldDocument, document);
            }

            if (child is null)
            {
                ChildNodes.Add(item);
            }
            else
            {
                ChildNodes.Insert(ChildNodes.Index(child), item);
            }

            item.Parent = this;
            ChildChanged(item);

            if (document.CustomElements is { HasDefinitions: true } registry)
            {
                registry.NodeInserted(item);
            }
        }
    }

    /// <summary>
    /// Removes all children and inserts the node, if any.
    /// </summary>
    private void ReplaceAll(Node? node)
    {
        foreach (var child in ChildNodes.ToArray())
        {
            RemoveChild(child);
        }

        if (node is not null)
        {
            Insert(node, null);
        }
    }

    /// <summary>
    /// Throws if the node may not be inserted before the child, or replace the child: only
    /// documents, fragments and elements have children, no node goes below itself, and a
    /// document holds no text, at most one element and one doctype, the doctype first.
    /// </summary>
    internal void EnsureValidity(Node node, Node? child, Boolean replacing)
    {
        if (NodeType is not (NodeType.Document or NodeType.DocumentFragment or NodeType.Element))
        {
            throw new DomException(DomError.HierarchyRequest);
        }

        for (Node? ancestor = this; ancestor is not null; ancestor = ancestor.Parent ?? (ancestor as ShadowRoot)?.Host)
        {
            if (ancestor == node)
            {
                throw new DomException(DomError.HierarchyRequest);
            }
        }

        if (child is not null && child.Parent != this)
        {
            throw new DomException(DomError.NotFound);
        }

        if (node.NodeType is not (NodeType.DocumentFragment or NodeType.DocumentType or NodeType.Element or
            NodeType.Text or NodeType.Comment or NodeType.ProcessingInstruction) ||
            (node.NodeType == NodeType.Text && NodeType == NodeType.Document) ||
            (node.NodeType == NodeType.DocumentType && NodeType != NodeType.Document))
        {
            throw new DomException(DomError.HierarchyRequest);
        }

        if (NodeType == NodeType.Document)
        {
            var children = ChildNodes.ToArray();
            var index = child is null ? children.Length : ChildNodes.Index(child);
            var others = children.Where(m => !replacing || m != child).ToArray();
            var hasElement = others.Any(m => m.NodeType == NodeType.Element);
            var doctypeFollows = children.Skip(index + 1).Any(m => m.NodeType == NodeType.DocumentType);
            var elementPrecedes = children.Take(index).Any(m => m.NodeType == NodeType.Element);
            var elements = node.NodeType switch
            {
                NodeType.DocumentFragment => node.ChildNodes.ToArray().Count(m => m.NodeType == NodeType.Element),
                NodeType.Element => 1,
                _ => 0,
            };

            if (node.NodeType == NodeType.DocumentFragment && (elements > 1 || node.ChildNodes.ToArray().Any(m => m.NodeType == NodeType.Text)))
            {
                throw new DomException(DomError.HierarchyRequest);
            }
            else if (elements == 1 && (hasElement || doctypeFollows || (!replacing && child?.NodeType == NodeType.DocumentType)))
            {
                throw new DomException(DomError.HierarchyRequest);
            }
            else if (node.NodeType == NodeType.DocumentType &&
                (others.Any(m => m.NodeType == NodeType.DocumentType) || elementPrecedes || (child is null && hasElement)))
            {
                throw new DomException(DomError.HierarchyRequest);
            }
        }
    }

    /// <summary>
    /// Gets the sibling at the given offset from the node, if any.
    /// </summary>
    private Node? GetSibling(Int32 offset)
    {
        if (Parent is null)
        {
            return null;
        }

        var index = Parent.ChildNodes.Index(this) + offset;
        return index >= 0 && index < Parent.ChildNodes.Length ? Parent.ChildNodes[index] : null;
    }

    /// <summary>
    /// Enumerates the descendants in tree order, without the shadow trees.
    /// </summary>
    internal IEnumerable<Node> GetDescendants()
    {
        foreach (var child in ChildNodes.ToArray())
        {
            yield return child;

            foreach (var descendant in child.GetDescendants())
            {
                yield return descendant;
            }
        }
    }

    /// <summary>
    /// Checks if the first node comes before the second one in their tree.
    /// </summary>
    private static Boolean IsPreceding(Node first, Node second)
    {
        var firstPath = GetPath(first);
        var secondPath = GetPath(second);
        var i = 0;

        while (i < firstPath.Count && i < secondPath.Count && firstPath[i] == secondPath[i])
        {
            i++;
        }

        // An ancestor comes before its descendants.
        if (i == firstPath.Count || i == secondPath.Count)
        {
            return i == firstPath.Count;
        }

        var parent = firstPath[i - 1];
        return parent.ChildNodes.Index(firstPath[i]) < parent.ChildNodes.Index(secondPath[i]);
    }

    /// <summary>
    /// The inclusive ancestors of the node, from the root down to the node.
    /// </summary>
    private static List<Node> GetPath(Node node)
    {
        var path = new List<Node>();

        for (Node? current = node; current is not null; current = current.Parent)
        {
            path.Insert(0, current);
        }

        return path;
    }

    /// <summary>
    /// The element where namespaces are looked up: the element itself, the document element,
    /// the owner element of an attribute, or else the parent element.
    /// </summary>
    private Element? GetLookupElement() => this switch
    {
        Element element => element,
        Document document => document.ChildNodes.OfType<Element>().FirstOrDefault(),
        DocumentType or DocumentFragment or ShadowRoot => null,
        Attr attr => attr.Element,
        _ => Parent as Element,
    };

    /// <summary>
    /// Finds the namespace of the prefix in the element and its ancestors, from their prefixes
    /// and xmlns attributes.
    /// </summary>
    private String? LocateNamespace(String? prefix)
    {
        for (var element = GetLookupElement(); element is not null; element = element.Parent as Element)
        {
            if (prefix.Is("xml"))
            {
                return NamespaceNames.XmlUri;
            }
            else if (prefix.Is("xmlns"))
            {
                return NamespaceNames.XmlNsUri;
            }
            else if (element.NamespaceUri is not null && element.Prefix.Is(prefix))
            {
                return element.NamespaceUri;
            }

            var declaration = element.AttributeList.FirstOrDefault(m => m.NamespaceUri.Is(NamespaceNames.XmlNsUri) &&
                (prefix is null ? m.Prefix is null && m.LocalName.Is("xmlns") : m.Prefix.Is("xmlns") && m.LocalName.Is(prefix)));

            if (declaration is not null)
            {
                return declaration.Value.Length > 0 ? declaration.Value : null;
            }
        }

        return null;
    }

    /// <summary>
    /// Gets the children that are elements, as a live collection.
    /// </summary>
    protected IHtmlCollection<IElement> GetChildElements() =>
        _children ??= new HtmlCollection<IElement>(() => ChildNodes.OfType<Element>());

    /// <summary>
    /// Gets the first child that is an element, if any.
    /// </summary>
    protected IElement? GetFirstElementChild() => ChildNodes.OfType<Element>().FirstOrDefault();

    /// <summary>
    /// Gets the last child that is an element, if any.
    /// </summary>
    protected IElement? GetLastElementChild() => ChildNodes.OfType<Element>().LastOrDefault();

    /// <summary>
    /// Gets the number of children that are elements.
    /// </summary>
    protected Int32 GetChildElementCount() => ChildNodes.OfType<Element>().Count();

    /// <summary>
    /// Gets the next sibling that is an element, if any.
    /// </summary>
    protected IElement? GetNextElementSibling() =>
        Parent?.ChildNodes.ToArray().Skip(Parent.ChildNodes.Index(this) + 1).OfType<Element>().FirstOrDefault();

    /// <summary>
    /// Gets the previous sibling that is an element, if any.
    /// </summary>
    protected IElement? GetPreviousElementSibling() =>
        Parent?.ChildNodes.ToArray().Take(Parent.ChildNodes.Index(this)).OfType<Element>().LastOrDefault();

    /// <summary>
    /// Inserts the nodes after the last child.
    /// </summary>
    protected void AppendNodes(INode[] nodes) => AppendChild(ConvertNodes(nodes));

    /// <summary>
    /// Inserts the nodes before the first child.
    /// </summary>
    protected void PrependNodes(INode[] nodes) => InsertBefore(ConvertNodes(nodes), FirstChild);

    /// <summary>
    /// Replaces all children by the nodes, once it is clear that they may be inserted.
    /// </summary>
    protected void ReplaceChildNodes(INode[] nodes)
    {
        var node = ConvertNodes(nodes);
        EnsureValidity(node, null, false);
        ReplaceAll(node);
    }

    /// <summary>
    /// Returns the first descendant element with the given id, if any.
    /// </summary>
    protected internal IElement? FindElementById(String elementId) => elementId.Length == 0 ? null :
        GetDescendants().OfType<Element>().FirstOrDefault(m => m.GetAttribute("id").Is(elementId));

    /// <summary>
    /// Returns the descendant elements that have all the classes, as a live collection; no
    /// classes give none.
    /// </summary>
    protected IHtmlCollection<IElement> FindElementsByClassName(String classNames)
    {
        var classes = classNames.Split(TokenList.Whitespace, StringSplitOptions.RemoveEmptyEntries);
        return new HtmlCollection<IElement>(() => classes.Length == 0 ? Enumerable.Empty<IElement>() :
            GetDescendants().OfType<Element>().Where(m => classes.All(m.ClassList.Contains)));
    }

    /// <summary>
    /// Returns the descendant elements with the qualified name, in ASCII lowercase for HTML
    /// elements, or all for "*", as a live collection.
    /// </summary>
    protected IHtmlCollection<IElement> FindElementsByTagName(String tagName)
    {
        var lowerName = tagName.ToAsciiLowercase();
        return new HtmlCollection<IElement>(() => GetDescendants().OfType<Element>().Where(m => tagName.Is("*") ||
            (m.Prefix is null ? m.LocalName : m.Prefix + ":" + m.LocalName).Is(m.NamespaceUri.Is(NamespaceNames.HtmlUri) ? lowerName : tagName)));
    }

    /// <summary>
    /// Returns the descendant elements with the namespace and local name, where "*" stands for
    /// any, as a live collection.
    /// </summary>
    protected IHtmlCollection<IElement> FindElementsByTagName(String? namespaceUri, String tagName)
    {
        namespaceUri = String.IsNullOrEmpty(namespaceUri) ? null : namespaceUri;
        return new HtmlCollection<IElement>(() => GetDescendants().OfType<Element>().Where(m =>
            (namespaceUri.Is("*") || m.NamespaceUri.Is(namespaceUri)) && (tagName.Is("*") || m.LocalName.Is(tagName))));
    }

    /// <summary>
    /// Parses the selectors with the ICssSelectorParser among the services of the context; a
    /// text it rejects throws a SyntaxError.
    /// </summary>
    protected ISelector ParseSelectors(String selectors)
    {
        var parser = Context.GetService<ICssSelectorParser>() ??
            throw new NotSupportedException("No ICssSelectorParser is among the services of the context.");
        return parser.ParseSelector(selectors) ?? throw new DomException(DomError.Syntax);
    }

    /// <summary>
    /// Returns the first descendant element in tree order that matches the selectors; without a
    /// scope :scope is the document element.
    /// </summary>
    protected IElement? FindElementBySelectors(String selectors, IElement? scope) =>
        MatchDescendants(selectors, scope).FirstOrDefault();

    /// <summary>
    /// Returns the descendant elements that match the selectors, in tree order, as a static
    /// collection; without a scope :scope is the document element.
    /// </summary>
    protected IHtmlCollection<IElement> FindElementsBySelectors(String selectors, IElement? scope)
    {
        var elements = MatchDescendants(selectors, scope).ToArray();
        return new HtmlCollection<IElement>(() => elements);
    }

    private IEnumerable<IElement> MatchDescendants(String selectors, IElement? scope)
    {
        var selector = ParseSelectors(selectors);
        var root = scope ?? NodeDocument.DocumentElement!;
        return GetDescendants().OfType<Element>().Where(m => selector.Match(m, root));
    }

    /// <summary>
    /// Inserts the nodes just before this node, if it has a parent.
    /// </summary>
    protected void InsertBeforeSelf(INode[] nodes)
    {
        if (Parent is { } parent)
        {
            var previous = GetSibling(-1);

            while (previous is not null && nodes.Contains(previous))
            {
                previous = previous.GetSibling(-1);
            }

            var node = ConvertNodes(nodes);
            parent.InsertBefore(node, previous is null ? parent.FirstChild : previous.GetSibling(1));
        }
    }

    /// <summary>
    /// Inserts the nodes just after this node, if it has a parent.
    /// </summary>
    protected void InsertAfterSelf(INode[] nodes)
    {
        if (Parent is { } parent)
        {
            var next = GetNextSiblingOutside(nodes);
            parent.InsertBefore(ConvertNodes(nodes), next);
        }
    }

    /// <summary>
    /// Replaces this node by the nodes, if it has a parent.
    /// </summary>
    protected void ReplaceSelf(INode[] nodes)
    {
        if (Parent is { } parent)
        {
            var next = GetNextSiblingOutside(nodes);
            var node = ConvertNodes(nodes);

            if (Parent == parent)
            {
                parent.ReplaceChild(node, this);
            }
            else
            {
                parent.InsertBefore(node, next);
            }
        }
    }

    /// <summary>
    /// Removes this node from its parent, if any.
    /// </summary>
    protected void RemoveSelf() => Parent?.RemoveChild(this);

    /// <summary>
    /// Finds the slot that the node would be assigned to in the open shadow tree of its parent:
    /// the first slot whose name is the node's slot name.
    /// </summary>
    protected IElement? FindAssignedSlot()
    {
        if (Parent is Element { ShadowRoot: ShadowRoot { Mode: ShadowRootMode.Open } shadowRoot })
        {
            var name = (this as Element)?.GetAttribute("slot") ?? String.Empty;
            return shadowRoot.GetDescendants().OfType<Element>().FirstOrDefault(m =>
                m.NamespaceUri.Is(NamespaceNames.HtmlUri) && m.LocalName.Is("slot") && (m.GetAttribute("name") ?? String.Empty).Is(name));
        }

        return null;
    }

    /// <summary>
    /// Gets the first following sibling that is none of the nodes.
    /// </summary>
    private Node? GetNextSiblingOutside(INode[] nodes)
    {
        var next = GetSibling(1);

        while (next is not null && nodes.Contains(next))
        {
            next = next.GetSibling(1);
        }

        return next;
    }

    /// <summary>
    /// A single node stays itself; more or no nodes go into a new fragment.
    /// </summary>
    private Node ConvertNodes(INode[] nodes)
    {
        if (nodes.Length == 1)
        {
            return (Node)nodes[0];
        }

        var fragment = new DocumentFragment(NodeDocument);

        foreach (var node in nodes)
        {
            fragment.AppendChild(node);
        }

        return fragment;
    }

    /// <summary>
    /// Every node of the subtree changes its owner before the old registry hears of any move,
    /// since the registry reads the element's new owner.
    /// </summary>
    protected static void Adopt(Node node, Document oldDocument, Document document)
    {
        var nodes = new List<Node>();
        Collect(node, nodes);

        foreach (var item in nodes)
        {
            item.Owner = document;
        }

        if (oldDocument.CustomElements is { } registry)
        {
            foreach (var element in nodes.OfType<Element>())
            {
                registry.ElementMoved(element, oldDocument, document);
            }
        }

        foreach (var item in nodes)
        {
            item.Adopted();
        }
    }

    /// <summary>
    /// The adopting steps of the node, run once the subtree has moved into its new document.
    /// </summary>
    internal virtual void Adopted()
    {
    }

    /// <summary>
    /// The node's own steps once the child was inserted into it or removed from it; none here.
    /// </summary>
    internal virtual void ChildChanged(Node child)
    {
    }

    private static void Collect(Node node, List<Node> nodes)
    {
        nodes.Add(node);

        // Attributes and the shadow tree belong to the element's document as well.
        if (node is Element element)
        {
            nodes.AddRange(element.AttributeList);

            if (element.ShadowRoot is Node shadowRoot)
            {
                Collect(shadowRoot, nodes);
            }
        }

        foreach (var child in node.ChildNodes)
        {
            Collect(child, nodes);
        }
    }
}
