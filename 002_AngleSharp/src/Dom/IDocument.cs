namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom.Events;
using AngleSharp.Html.Dom;
using System;

/// <summary>
/// A document, the root of a DOM tree.
/// </summary>
[DomName("Document")]
public interface IDocument : INode, IParentNode, IGlobalEventHandlers, IDocumentStyle, INonElementParentNode
{
    /// <summary>
    /// Creates a text node with the given data.
    /// </summary>
    /// <param name="data">The text of the node.</param>
    /// <returns>The new text node.</returns>
    [DomName("createTextNode")]
    IText CreateTextNode(String data);

    /// <summary>
    /// Gets the all.
    /// </summary>
    [DomName("all")]
    [DomSameObject]
    IHtmlAllCollection All { get; }

    /// <summary>
    /// Gets the anchors.
    /// </summary>
    [DomName("anchors")]
    [DomSameObject]
    IHtmlCollection<IHtmlAnchorElement> Anchors { get; }

    /// <summary>
    /// Gets the implementation.
    /// </summary>
    [DomName("implementation")]
    [DomSameObject]
    IImplementation Implementation { get; }

    /// <summary>
    /// Gets or sets the design mode.
    /// </summary>
    [DomName("designMode")]
    String DesignMode { get; set; }

    /// <summary>
    /// Gets or sets the text direction.
    /// </summary>
    [DomName("dir")]
    String Direction { get; set; }

    /// <summary>
    /// Gets the document URI.
    /// </summary>
    [DomName("documentURI")]
    String DocumentUri { get; }

    /// <summary>
    /// Gets the character set.
    /// </summary>
    [DomName("characterSet")]
    String CharacterSet { get; }

    /// <summary>
    /// Gets the compat mode.
    /// </summary>
    [DomName("compatMode")]
    String CompatMode { get; }

    /// <summary>
    /// Gets the URL.
    /// </summary>
    [DomName("URL")]
    String Url { get; }

    /// <summary>
    /// Gets the content type.
    /// </summary>
    [DomName("contentType")]
    String ContentType { get; }

    /// <summary>
    /// Gets the doctype.
    /// </summary>
    [DomName("doctype")]
    IDocumentType? Doctype { get; }

    /// <summary>
    /// Gets the document element.
    /// </summary>
    [DomName("documentElement")]
    IElement? DocumentElement { get; }

    /// <summary>
    /// Gets the last modified.
    /// </summary>
    [DomName("lastModified")]
    String LastModified { get; }

    /// <summary>
    /// Gets the ready state.
    /// </summary>
    [DomName("readyState")]
    DocumentReadyState ReadyState { get; }

    /// <summary>
    /// Gets the location.
    /// </summary>
    [DomName("location")]
    [DomPutForwards("href")]
    ILocation? Location { get; }

    /// <summary>
    /// Gets the forms.
    /// </summary>
    [DomName("forms")]
    [DomSameObject]
    IHtmlCollection<IHtmlFormElement> Forms { get; }

    /// <summary>
    /// Gets the images.
    /// </summary>
    [DomName("images")]
    [DomSameObject]
    IHtmlCollection<IHtmlImageElement> Images { get; }

    /// <summary>
    /// Gets the scripts.
    /// </summary>
    [DomName("scripts")]
    [DomSameObject]
    IHtmlCollection<IHtmlScriptElement> Scripts { get; }

    /// <summary>
    /// Gets the embeds plugins.
    /// </summary>
    [DomName("embeds")]
    [DomName("plugins")]
    [DomSameObject]
    IHtmlCollection<IHtmlEmbedElement> Plugins { get; }

    /// <summary>
    /// Gets the commands.
    /// </summary>
    [DomName("commands")]
    IHtmlCollection<IElement> Commands { get; }

    /// <summary>
    /// Gets the links.
    /// </summary>
    [DomName("links")]
    [DomSameObject]
    IHtmlCollection<IElement> Links { get; }

    /// <summary>
    /// Gets or sets the title.
    /// </summary>
    [DomName("title")]
    String Title { get; set; }

    /// <summary>
    /// Gets the head.
    /// </summary>
    [DomName("head")]
    IHtmlHeadElement? Head { get; }

    /// <summary>
    /// Gets or sets the body.
    /// </summary>
    [DomName("body")]
    IHtmlElement? Body { get; set; }

    /// <summary>
    /// Gets or sets the cookie.
    /// </summary>
    [DomName("cookie")]
    String Cookie { get; set; }

    /// <summary>
    /// Gets the origin.
    /// </summary>
    [DomName("origin")]
    String? Origin { get; }

    /// <summary>
    /// Gets or sets the domain.
    /// </summary>
    [DomName("domain")]
    String Domain { get; set; }

    /// <summary>
    /// Gets the referrer.
    /// </summary>
    [DomName("referrer")]
    String Referrer { get; }

    /// <summary>
    /// Gets the active element.
    /// </summary>
    [DomName("activeElement")]
    IElement? ActiveElement { get; }

    /// <summary>
    /// Gets the current script.
    /// </summary>
    [DomName("currentScript")]
    IHtmlScriptElement? CurrentScript { get; }

    /// <summary>
    /// Gets the browsing context of the document.
    /// </summary>
    IBrowsingContext Context { get; }

    /// <summary>
    /// Gets the default view.
    /// </summary>
    [DomName("defaultView")]
    IWindow? DefaultView { get; }

    /// <summary>
    /// Gets the element that scrolls the viewport.
    /// </summary>
    [DomName("scrollingElement")]
    [DomAccessor(Accessors.Getter)]
    IElement? GetScrollingElement();

    /// <summary>
    /// Gets if the document is hidden.
    /// </summary>
    [DomName("hidden")]
    [DomAccessor(Accessors.Getter)]
    Boolean GetHidden();

    /// <summary>
    /// Gets the visibility state, "visible" or "hidden".
    /// </summary>
    [DomName("visibilityState")]
    [DomAccessor(Accessors.Getter)]
    String GetVisibilityState();

    /// <summary>
    /// Gets the character encoding, the same as characterSet.
    /// </summary>
    [DomName("charset")]
    [DomAccessor(Accessors.Getter)]
    String GetCharset();

    /// <summary>
    /// Opens the document for writing.
    /// </summary>
    [DomName("open")]
    IDocument Open(String type = "text/html", String? replace = null);

    /// <summary>
    /// Closes the document for writing.
    /// </summary>
    [DomName("close")]
    void Close();

    /// <summary>
    /// Writes the text into the document.
    /// </summary>
    [DomName("write")]
    void Write(String content);

    /// <summary>
    /// Writes the text and a line break into the document.
    /// </summary>
    [DomName("writeln")]
    void WriteLine(String content);

    /// <summary>
    /// Loads the document from the given address.
    /// </summary>
    [DomName("load")]
    void Load(String url);

    /// <summary>
    /// Returns the elements with the given name attribute.
    /// </summary>
    [DomName("getElementsByName")]
    INodeList GetElementsByName(String name);

    /// <summary>
    /// Returns the elements with all the given classes.
    /// </summary>
    [DomName("getElementsByClassName")]
    IHtmlCollection<IElement> GetElementsByClassName(String classNames);

    /// <summary>
    /// Returns the elements with the given tag name.
    /// </summary>
    [DomName("getElementsByTagName")]
    IHtmlCollection<IElement> GetElementsByTagName(String tagName);

    /// <summary>
    /// Returns the elements with the given namespace and tag name.
    /// </summary>
    [DomName("getElementsByTagNameNS")]
    IHtmlCollection<IElement> GetElementsByTagName(String? namespaceUri, String tagName);

    /// <summary>
    /// Creates an event of the given interface.
    /// </summary>
    [DomName("createEvent")]
    Event CreateEvent(String type);

    /// <summary>
    /// Creates a range.
    /// </summary>
    [DomName("createRange")]
    IRange CreateRange();

    /// <summary>
    /// Creates a comment node.
    /// </summary>
    [DomName("createComment")]
    IComment CreateComment(String data);

    /// <summary>
    /// Creates a document fragment.
    /// </summary>
    [DomName("createDocumentFragment")]
    IDocumentFragment CreateDocumentFragment();

    /// <summary>
    /// Creates an element with the given name.
    /// </summary>
    [DomName("createElement")]
    IElement CreateElement(String name);

    /// <summary>
    /// Creates an element with the given namespace and name.
    /// </summary>
    [DomName("createElementNS")]
    IElement CreateElement(String? namespaceUri, String qualifiedName);

    /// <summary>
    /// Creates an attribute node.
    /// </summary>
    [DomName("createAttribute")]
    IAttr CreateAttribute(String name);

    /// <summary>
    /// Creates an attribute node of the namespace.
    /// </summary>
    [DomName("createAttributeNS")]
    IAttr CreateAttribute(String? namespaceUri, String qualifiedName);

    /// <summary>
    /// Creates a processing instruction node.
    /// </summary>
    [DomName("createProcessingInstruction")]
    IProcessingInstruction CreateProcessingInstruction(String target, String data);

    /// <summary>
    /// Creates a node iterator over the subtree.
    /// </summary>
    [DomName("createNodeIterator")]
    INodeIterator CreateNodeIterator(INode root, FilterSettings settings = FilterSettings.All, NodeFilter? filter = null);

    /// <summary>
    /// Creates a tree walker over the subtree.
    /// </summary>
    [DomName("createTreeWalker")]
    ITreeWalker CreateTreeWalker(INode root, FilterSettings settings = FilterSettings.All, NodeFilter? filter = null);

    /// <summary>
    /// Returns a copy of the node owned by this document.
    /// </summary>
    [DomName("importNode")]
    INode Import(INode externalNode, Boolean deep = true);

    /// <summary>
    /// Moves the node into this document.
    /// </summary>
    [DomName("adoptNode")]
    INode Adopt(INode externalNode);

    /// <summary>
    /// Checks if the document has the focus.
    /// </summary>
    [DomName("hasFocus")]
    Boolean HasFocus();

    /// <summary>
    /// Runs the editing command.
    /// </summary>
    [DomName("execCommand")]
    Boolean ExecuteCommand(String commandId, Boolean showUserInterface = false, String value = "");

    /// <summary>
    /// Checks if the command is enabled.
    /// </summary>
    [DomName("queryCommandEnabled")]
    Boolean IsCommandEnabled(String commandId);

    /// <summary>
    /// Checks if the command is indeterminate.
    /// </summary>
    [DomName("queryCommandIndeterm")]
    Boolean IsCommandIndeterminate(String commandId);

    /// <summary>
    /// Checks if the command was executed.
    /// </summary>
    [DomName("queryCommandState")]
    Boolean IsCommandExecuted(String commandId);

    /// <summary>
    /// Checks if the command is supported.
    /// </summary>
    [DomName("queryCommandSupported")]
    Boolean IsCommandSupported(String commandId);

    /// <summary>
    /// Returns the value of the command.
    /// </summary>
    [DomName("queryCommandValue")]
    String? GetCommandValue(String commandId);

    /// <summary>
    /// Replaces all children by the given nodes.
    /// </summary>
    [DomName("replaceChildren")]
    void ReplaceChildren(params INode[] nodes);

    /// <summary>
    /// Fired on the readystatechange event.
    /// </summary>
    [DomName("onreadystatechange")]
    event DomEventHandler ReadyStateChanged;
}
