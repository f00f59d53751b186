namespace AngleSharp.Dom;

using AngleSharp.Dom.Events;
using AngleSharp.Html;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Dom.Events;
using AngleSharp.Svg.Dom;
using AngleSharp.Text;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

/// <summary>
/// A document: the root of a DOM tree, shown in a browsing context.
/// </summary>
public partial class Document : Node, IDocument
{
    private String _designMode = "off";
    private Int64 _mutationVersion;
    private IImplementation? _implementation;
    private IHtmlAllCollection? _all;
    private IHtmlCollection<IHtmlAnchorElement>? _anchors;
    private IHtmlCollection<IHtmlFormElement>? _forms;
    private IHtmlCollection<IHtmlImageElement>? _images;
    private IHtmlCollection<IHtmlScriptElement>? _scripts;
    private IHtmlCollection<IHtmlEmbedElement>? _plugins;
    private IHtmlCollection<IElement>? _links;
    private StyleSheetList? _styleSheets;
    private String? _lastStyleSheetSet;
    private Document? _templateDocument;
    private Boolean _isTemplateDocument;

    internal Document(IBrowsingContext context)
        : base(null, NodeType.Document)
    {
        Context = context;
    }

    /// <summary>
    /// Gets the browsing context of the document.
    /// </summary>
    public override IBrowsingContext Context { get; }

    /// <summary>
    /// The custom element registry, created on first use.
    /// </summary>
    internal CustomElementRegistry? CustomElements { get; set; }

    /// <summary>
    /// The inert document without a window that owns the contents of the templates of this
    /// document, created on first use; such a document owns those of its own templates.
    /// </summary>
    internal Document TemplateDocument => _isTemplateDocument ? this : _templateDocument ??= new Document(Context) { _isTemplateDocument = true };

    /// <summary>
    /// No parser loads documents in this core, so a document is never loading.
    /// </summary>
    internal Boolean IsLoading => false;

    /// <summary>
    /// Gets a number that changes whenever the document is marked as mutated, so that work
    /// cached against the document (such as the CSS property registry) can tell it is stale.
    /// </summary>
    public Int64 MutationVersion => Interlocked.Read(ref _mutationVersion);

    /// <summary>
    /// Marks the document as mutated: work cached against it is stale.
    /// </summary>
    internal void MarkMutated() => Interlocked.Increment(ref _mutationVersion);

    /// <summary>
    /// Creates an HTML element with the given local name and upgrades it if a custom element of
    /// that name is defined.
    /// </summary>
    /// <param name="localName">The name of the element.</param>
    /// <returns>The new element; an unknown element for a name that is no HTML tag.</returns>
    public IElement CreateElement(String localName)
    {
        var element = CreateUncustomizedElement(localName);
        CustomElements?.ElementCreated(element);
        return element;
    }

    /// <inheritdoc />
    public IText CreateTextNode(String data) => new TextNode(this, data);

    /// <inheritdoc />
    public override Node Clone(Document owner, Boolean deep)
    {
        var clone = new Document(Context) { DocumentUri = DocumentUri };

        if (deep)
        {
            CloneChildren(clone, clone);
        }

        return clone;
    }

    /// <summary>
    /// Creates an HTML element of this document with the name in ASCII lowercase, and runs no
    /// custom element hooks.
    /// </summary>
    internal Element CreateUncustomizedElement(String localName)
    {
        if (!localName.IsXmlName())
        {
            throw new DomException(DomError.InvalidCharacter);
        }

        return HtmlElementFactory.Instance.Create(this, localName.ToAsciiLowercase());
    }

    /// <inheritdoc />
    public IImplementation Implementation => _implementation ??= new DomImplementation(this);

    /// <summary>
    /// Gets or sets the design mode, "on" or "off". Other values are ignored.
    /// </summary>
    public String DesignMode
    {
        get => _designMode;
        set
        {
            var mode = value.ToAsciiLowercase();

            if (mode is "on" or "off")
            {
                _designMode = mode;
            }
        }
    }

    /// <summary>
    /// Gets or sets the dir attribute of the html element, limited to "ltr", "rtl" and "auto".
    /// Without an html element it is empty, and setting it does nothing.
    /// </summary>
    public String Direction
    {
        get
        {
            var dir = HtmlRoot?.GetAttribute("dir")?.ToAsciiLowercase();
            return dir is "ltr" or "rtl" or "auto" ? dir : String.Empty;
        }
        set => HtmlRoot?.SetAttribute("dir", value);
    }

    /// <summary>
    /// Gets or sets the address of the document, about:blank until the host that loads it sets it.
    /// </summary>
    public String DocumentUri { get; set; } = "about:blank";

    /// <inheritdoc />
    public String Url => DocumentUri;

    /// <summary>
    /// Gets the encoding of the document, always UTF-8.
    /// </summary>
    public String CharacterSet => "UTF-8";

    /// <inheritdoc />
    public String GetCharset() => CharacterSet;

    /// <summary>
    /// Gets the compat mode: no parser sets quirks mode, so it is always "CSS1Compat".
    /// </summary>
    public String CompatMode => "CSS1Compat";

    /// <summary>
    /// Gets the content type, always "text/html".
    /// </summary>
    public String ContentType => "text/html";

    /// <inheritdoc />
    public IDocumentType? Doctype => ChildNodes.OfType<IDocumentType>().FirstOrDefault();

    /// <inheritdoc />
    public IElement? DocumentElement => ChildNodes.OfType<Element>().FirstOrDefault();

    /// <summary>
    /// Gets the time of the last modification; with no server to tell it, the current local time
    /// in the form MM/dd/yyyy HH:mm:ss.
    /// </summary>
    public String LastModified => DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);

    /// <summary>
    /// Gets the ready state: no parser loads documents here, so it is always complete.
    /// </summary>
    public DocumentReadyState ReadyState => DocumentReadyState.Complete;

    /// <summary>
    /// Gets the live collection of all elements in tree order.
    /// </summary>
    public IHtmlAllCollection All => _all ??= new HtmlAllCollection(() => Elements);

    /// <summary>
    /// Gets the live collection of the anchor elements that have a name attribute.
    /// </summary>
    public IHtmlCollection<IHtmlAnchorElement> Anchors =>
        _anchors ??= new HtmlCollection<IHtmlAnchorElement>(() => Elements.OfType<IHtmlAnchorElement>().Where(m => m.HasAttribute("name")));

    /// <summary>
    /// Gets the live collection of the form elements.
    /// </summary>
    public IHtmlCollection<IHtmlFormElement> Forms =>
        _forms ??= new HtmlCollection<IHtmlFormElement>(() => Elements.OfType<IHtmlFormElement>());

    /// <summary>
    /// Gets the live collection of the image elements.
    /// </summary>
    public IHtmlCollection<IHtmlImageElement> Images =>
        _images ??= new HtmlCollection<IHtmlImageElement>(() => Elements.OfType<IHtmlImageElement>());

    /// <summary>
    /// Gets the live collection of the script elements.
    /// </summary>
    public IHtmlCollection<IHtmlScriptElement> Scripts =>
        _scripts ??= new HtmlCollection<IHtmlScriptElement>(() => Elements.OfType<IHtmlScriptElement>());

    /// <summary>
    /// Gets the live collection of the embed elements, for both embeds and plugins.
    /// </summary>
    public IHtmlCollection<IHtmlEmbedElement> Plugins =>
        _plugins ??= new HtmlCollection<IHtmlEmbedElement>(() => Elements.OfType<IHtmlEmbedElement>());

    /// <summary>
    /// Gets the command and menuitem elements that have an id.
    /// </summary>
    public IHtmlCollection<IElement> Commands =>
        new HtmlCollection<IElement>(() => Elements.Where(m => m is IHtmlCommandElement or IHtmlMenuItemElement && !String.IsNullOrEmpty(m.GetAttribute("id"))));

    /// <summary>
    /// Gets the live collection of the a and area elements that have an href attribute.
    /// </summary>
    public IHtmlCollection<IElement> Links =>
        _links ??= new HtmlCollection<IElement>(() => Elements.Where(m => (IsHtml(m, "a") || IsHtml(m, "area")) && m.HasAttribute("href")));

    /// <summary>
    /// Gets or sets the title: the text of the first title element, with the whitespace stripped
    /// and collapsed. Setting it replaces the text of that element, and creates one in the head
    /// (or as the first child of an svg root) if there is none.
    /// </summary>
    public String Title
    {
        get
        {
            var text = TitleElement is { } title ? String.Concat(title.ChildNodes.OfType<TextNode>().Select(m => m.Data)) : String.Empty;
            return String.Join(' ', text.Split(TokenList.Whitespace, StringSplitOptions.RemoveEmptyEntries));
        }
        set
        {
            var title = TitleElement;

            if (DocumentElement is not (SvgSvgElement or Element { NamespaceUri: NamespaceNames.HtmlUri }))
            {
                return;
            }
            else if (title is null && DocumentElement is SvgSvgElement svg)
            {
                title = Context.GetFactory<IElementFactory<Document, SvgElement>>().Create(this, TagNames.Title);
                svg.InsertBefore(title, svg.FirstChild);
            }
            else if (title is null && HeadElement is { } head)
            {
                title = CreateUncustomizedElement("title");
                head.AppendChild(title);
            }

            if (title is not null)
            {
                title.TextContent = value;
            }
        }
    }

    /// <summary>
    /// Gets the head element: the first head child of the html element.
    /// </summary>
    public IHtmlHeadElement? Head => HeadElement as IHtmlHeadElement;

    /// <summary>
    /// Gets or sets the body element: the first body or frameset child of the html element.
    /// Setting replaces the current one, or appends the new one to the document element.
    /// </summary>
    public IHtmlElement? Body
    {
        get => BodyElement as IHtmlElement;
        set
        {
            if (value is not Element element || !(IsHtml(element, "body") || IsHtml(element, "frameset")))
            {
                throw new DomException(DomError.HierarchyRequest);
            }

            var body = BodyElement;

            if (body == element)
            {
                return;
            }
            else if (body is not null)
            {
                body.Parent!.ReplaceChild(element, body);
            }
            else if (DocumentElement is { } root)
            {
                root.AppendChild(element);
            }
            else
            {
                throw new DomException(DomError.HierarchyRequest);
            }
        }
    }

    /// <summary>
    /// Gets or sets the cookie string, a plain stored value: there is no cookie store.
    /// </summary>
    public String Cookie { get; set; } = String.Empty;

    /// <summary>
    /// Gets the origin of the document's address; about:blank has an opaque origin, "null".
    /// </summary>
    public String? Origin => new Url(DocumentUri).Origin;

    /// <summary>
    /// Gets or sets the domain, a plain stored value.
    /// </summary>
    public String Domain { get; set; } = String.Empty;

    /// <summary>
    /// Gets the referrer: no navigation led here, so it is empty.
    /// </summary>
    public String Referrer => String.Empty;

    /// <summary>
    /// Gets the active element: nothing takes the focus here, so it is the body, else the
    /// document element.
    /// </summary>
    public IElement? ActiveElement => BodyElement ?? DocumentElement;

    /// <summary>
    /// Gets the script element that is running: none, as no parser runs scripts.
    /// </summary>
    public IHtmlScriptElement? CurrentScript => null;

    /// <summary>
    /// Gets the window of the browsing context, if this is the document it shows.
    /// </summary>
    public IWindow? DefaultView => Context is BrowsingContext { Window: var window } && window.Document == this ? window : null;

    /// <summary>
    /// Gets the element that scrolls the viewport: in no-quirks mode the document element.
    /// </summary>
    public IElement? GetScrollingElement() => DocumentElement;

    /// <summary>
    /// Gets if the document is hidden: nothing shows it, so it stays hidden.
    /// </summary>
    public Boolean GetHidden() => true;

    /// <summary>
    /// Gets the visibility state: nothing shows the document, so it stays "hidden".
    /// </summary>
    public String GetVisibilityState() => "hidden";

    /// <summary>
    /// Checks if the document has the focus: nothing takes the focus here.
    /// </summary>
    public Boolean HasFocus() => false;

    /// <inheritdoc />
    public IHtmlCollection<IElement> Children => GetChildElements();

    /// <inheritdoc />
    public IElement? FirstElementChild => GetFirstElementChild();

    /// <inheritdoc />
    public IElement? LastElementChild => GetLastElementChild();

    /// <inheritdoc />
    public Int32 ChildElementCount => GetChildElementCount();

    /// <inheritdoc />
    public void Append(params INode[] nodes) => AppendNodes(nodes);

    /// <inheritdoc />
    public void Prepend(params INode[] nodes) => PrependNodes(nodes);

    /// <inheritdoc />
    public void ReplaceChildren(params INode[] nodes) => ReplaceChildNodes(nodes);

    /// <inheritdoc />
    public IElement? GetElementById(String elementId) => FindElementById(elementId);

    /// <summary>
    /// Returns the first descendant element that matches the selectors.
    /// </summary>
    public IElement? QuerySelector(String selectors) => FindElementBySelectors(selectors, null);

    /// <summary>
    /// Returns the descendant elements that match the selectors, in tree order, as a static
    /// collection.
    /// </summary>
    public IHtmlCollection<IElement> QuerySelectorAll(String selectors) => FindElementsBySelectors(selectors, null);

    /// <summary>
    /// Gets the live list of the sheets of the style and link elements, in tree order.
    /// </summary>
    public IStyleSheetList StyleSheets => _styleSheets ??= new StyleSheetList(this);

    /// <summary>
    /// Gets the title that the enabled titled sheets share: empty if none is enabled, null if
    /// their titles differ. Setting it enables that set and makes it the last set; null does
    /// nothing.
    /// </summary>
    public String? SelectedStyleSheetSet
    {
        get
        {
            var titles = TitledSheets.Where(m => !m.IsDisabled).Select(m => m.Title).Distinct().ToArray();
            return titles.Length == 0 ? String.Empty : titles.Length == 1 ? titles[0] : null;
        }
        set
        {
            if (value is not null)
            {
                EnableStyleSheetsForSet(value);
                _lastStyleSheetSet = value;
            }
        }
    }

    /// <summary>
    /// Gets the set that selectedStyleSheetSet was last set to, null if never.
    /// </summary>
    public String? LastStyleSheetSet => _lastStyleSheetSet;

    /// <summary>
    /// Gets the set that the last meta element of http-equiv default-style names, else empty.
    /// </summary>
    public String? PreferredStyleSheetSet =>
        Elements.OfType<IHtmlMetaElement>().LastOrDefault(m => m.HttpEquivalent?.ToAsciiLowercase() == "default-style" &&
            !String.IsNullOrEmpty(m.Content))?.Content ?? String.Empty;

    /// <summary>
    /// Gets the distinct titles of the titled sheets, in tree order.
    /// </summary>
    public IStringList StyleSheetSets => new StringList(() => TitledSheets.Select(m => m.Title!).Distinct());

    /// <summary>
    /// Enables the titled sheets with the title and disables the other titled ones; null does
    /// nothing, and sheets without a title are left as they are.
    /// </summary>
    public void EnableStyleSheetsForSet(String? name)
    {
        if (name is not null)
        {
            foreach (var sheet in TitledSheets)
            {
                sheet.IsDisabled = sheet.Title != name;
            }
        }
    }

    /// <summary>
    /// Returns the live list of the HTML elements with the given name attribute.
    /// </summary>
    public INodeList GetElementsByName(String name) =>
        new LiveNodeList(() => Elements.Where(m => m.NamespaceUri.Is(NamespaceNames.HtmlUri) && m.GetAttribute("name").Is(name)));

    /// <summary>
    /// Returns the live collection of the elements that have all the given classes.
    /// </summary>
    public IHtmlCollection<IElement> GetElementsByClassName(String classNames) =>
        FindElementsByClassName(classNames);

    /// <summary>
    /// Returns the live collection of the elements with the given qualified name, "*" for all.
    /// The name is lowercased for HTML elements.
    /// </summary>
    public IHtmlCollection<IElement> GetElementsByTagName(String tagName) =>
        FindElementsByTagName(tagName);

    /// <summary>
    /// Returns the live collection of the elements with the given namespace and local name; "*"
    /// matches any of either.
    /// </summary>
    public IHtmlCollection<IElement> GetElementsByTagName(String? namespaceUri, String tagName) =>
        FindElementsByTagName(namespaceUri, tagName);

    /// <summary>
    /// Creates an uninitialized event of the interface with the given name, compared without
    /// case, as the DOM standard's table of createEvent names lists them.
    /// </summary>
    public Event CreateEvent(String type) => Event.Uninitialized(type.ToAsciiLowercase() switch
    {
        "event" or "events" or "htmlevents" or "svgevents" => new Event(String.Empty),
        "customevent" => new CustomEvent(String.Empty, false, false, null),
        "compositionevent" => new CompositionEvent(String.Empty, false, false, null, null),
        "focusevent" => new FocusEvent(String.Empty, false, false, null, 0, null),
        "hashchangeevent" => new HashChangedEvent(String.Empty, false, false, null, null),
        "keyboardevent" => new KeyboardEvent(String.Empty, null, false, false, null, 0, null, KeyboardLocation.Standard, false, false, false, false, false, false),
        "messageevent" => new MessageEvent(String.Empty, false, false, null, String.Empty, String.Empty, null),
        "mouseevent" or "mouseevents" => new MouseEvent(String.Empty, MouseButtons.None, false, false, null, 0, 0, 0, 0, 0, false, false, false, false, MouseButton.Primary, null, 0, 0),
        "touchevent" => new TouchEvent(String.Empty, false, false, null, 0, null, null, null, false, false, false, false),
        "uievent" or "uievents" => new UiEvent(String.Empty, false, false, null, 0),
        _ => throw new DomException(DomError.NotSupported),
    });

    /// <summary>
    /// Creates a range that is collapsed at the start of the document.
    /// </summary>
    public IRange CreateRange() => new Range(this);

    /// <inheritdoc />
    public IComment CreateComment(String data) => new Comment(this, data);

    /// <inheritdoc />
    public IDocumentFragment CreateDocumentFragment() => new DocumentFragment(this);

    /// <summary>
    /// Creates an element of the given namespace and qualified name. HTML elements are checked
    /// against the custom element definitions, as with CreateElement.
    /// </summary>
    public IElement CreateElement(String? namespaceUri, String qualifiedName)
    {
        var (ns, prefix, localName) = ValidateAndExtract(namespaceUri, qualifiedName);
        Element element = ns switch
        {
            NamespaceNames.HtmlUri => HtmlElementFactory.Instance.Create(this, localName, prefix),
            NamespaceNames.SvgUri => Context.GetFactory<IElementFactory<Document, SvgElement>>().Create(this, localName, prefix),
            _ => CreateForeignElement(ns, prefix, localName),
        };
        CustomElements?.ElementCreated(element);
        return element;
    }

    /// <summary>
    /// Creates an attribute node with the name in ASCII lowercase.
    /// </summary>
    public IAttr CreateAttribute(String name) =>
        name.IsXmlName() ? new Attr(null, null, name.ToAsciiLowercase(), String.Empty) : throw new DomException(DomError.InvalidCharacter);

    /// <inheritdoc />
    public IAttr CreateAttribute(String? namespaceUri, String qualifiedName)
    {
        var (ns, prefix, localName) = ValidateAndExtract(namespaceUri, qualifiedName);
        return new Attr(ns, prefix, localName, String.Empty);
    }

    /// <summary>
    /// Creates a processing instruction; the target must be an XML name and the data must not
    /// contain "?&gt;".
    /// </summary>
    public IProcessingInstruction CreateProcessingInstruction(String target, String data) =>
        target.IsXmlName() && !data.Contains("?>") ? new ProcessingInstruction(this, target, data) : throw new DomException(DomError.InvalidCharacter);

    /// <inheritdoc />
    public INodeIterator CreateNodeIterator(INode root, FilterSettings settings = FilterSettings.All, NodeFilter? filter = null) =>
        new NodeIterator(root, settings, filter);

    /// <inheritdoc />
    public ITreeWalker CreateTreeWalker(INode root, FilterSettings settings = FilterSettings.All, NodeFilter? filter = null) =>
        new TreeWalker(root, settings, filter);

    /// <summary>
    /// Returns a copy of the node, with its descendants if deep, owned by this document.
    /// Documents and shadow roots cannot be imported.
    /// </summary>
    public INode Import(INode externalNode, Boolean deep = true) => externalNode is IDocument or IShadowRoot ?
        throw new DomException(DomError.NotSupported) :
        ((Node)externalNode).Clone(this, deep);

    /// <summary>
    /// Removes the node from its parent and moves it with its descendants into this document;
    /// custom elements among them hear of the move. Documents and shadow roots cannot be adopted.
    /// </summary>
    public INode Adopt(INode externalNode)
    {
        if (externalNode is IDocument)
        {
            throw new DomException(DomError.NotSupported);
        }
        else if (externalNode is IShadowRoot)
        {
            throw new DomException(DomError.HierarchyRequest);
        }

        var node = (Node)externalNode;
        node.Parent?.RemoveChild(node);

        if (node.Owner is { } oldDocument && oldDocument != this)
        {
            Adopt(node, oldDocument, this);
        }

        return node;
    }

    /// <summary>
    /// Splits a qualified name into prefix and local name, and checks both and the namespace by
    /// the rules of namespaces in XML. An empty namespace is null.
    /// </summary>
    internal static (String? NamespaceUri, String? Prefix, String LocalName) ValidateAndExtract(String? namespaceUri, String qualifiedName)
    {
        var ns = String.IsNullOrEmpty(namespaceUri) ? null : namespaceUri;
        var parts = SplitQualifiedName(qualifiedName);
        var prefix = parts.Length == 2 ? parts[0] : null;
        var localName = parts[^1];

        if ((prefix is not null && ns is null) ||
            (prefix.Is("xml") && !ns.Is(NamespaceNames.XmlUri)) ||
            ((prefix.Is("xmlns") || qualifiedName.Is("xmlns")) != ns.Is(NamespaceNames.XmlNsUri)))
        {
            throw new DomException(DomError.Namespace);
        }

        return (ns, prefix, localName);
    }

    /// <summary>
    /// Splits a qualified name at its colon, and throws an InvalidCharacterError unless it is one
    /// XML name without a colon, or two joined by one.
    /// </summary>
    internal static String[] SplitQualifiedName(String qualifiedName)
    {
        var parts = qualifiedName.Split(':');
        return parts.Length <= 2 && parts.All(m => m.IsXmlName()) ? parts : throw new DomException(DomError.InvalidCharacter);
    }

    /// <summary>
    /// The html element: the document element if it is an HTML html element.
    /// </summary>
    private Element? HtmlRoot => DocumentElement is Element root && IsHtml(root, "html") ? root : null;

    /// <summary>
    /// The title element: under an svg root its first SVG title child, else the first HTML title
    /// element in tree order.
    /// </summary>
    private Element? TitleElement => DocumentElement is SvgSvgElement svg ?
        svg.ChildNodes.OfType<SvgTitleElement>().FirstOrDefault() :
        Elements.FirstOrDefault(m => IsHtml(m, "title"));

    private Element? HeadElement => HtmlRoot?.ChildNodes.OfType<Element>().FirstOrDefault(m => IsHtml(m, "head"));

    private Element? BodyElement => HtmlRoot?.ChildNodes.OfType<Element>().FirstOrDefault(m => IsHtml(m, "body") || IsHtml(m, "frameset"));

    private static Boolean IsHtml(Element element, String localName) =>
        element.NamespaceUri.Is(NamespaceNames.HtmlUri) && element.LocalName.Is(localName);

    /// <summary>
    /// The descendant elements in tree order.
    /// </summary>
    private IEnumerable<Element> Elements => GetDescendants().OfType<Element>();

    /// <summary>
    /// The sheets with a non-empty title, in tree order.
    /// </summary>
    private IEnumerable<IStyleSheet> TitledSheets => ((StyleSheetList)StyleSheets).Sheets.Where(m => !String.IsNullOrEmpty(m.Title));
}
