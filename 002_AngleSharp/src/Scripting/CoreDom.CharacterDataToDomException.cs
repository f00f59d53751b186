/*
 * Registers the script-facing shapes of character data, comments, documents, document fragments,
 * document types and DOMException with a shared DomRegistry. Each private method here takes that
 * registry and builds one type through a fluent chain. Type ties a script name to a .NET
 * interface, and Inherits and Includes attach a parent and mixin interfaces. Property, Method and
 * EventHandler then map script names onto lambdas that call the interface members. Method lambdas
 * get the target t and an argument list a and read values by position with a.Get. Each method also
 * gets a DomSignature: its first number is how many arguments must be given, its flag marks a
 * trailing rest parameter, and its array lists every parameter type.
 */
namespace AngleSharp.Scripting
{
    using AngleSharp.Dom;
    using AngleSharp.Dom.Events;
    using AngleSharp.Html.Dom;
    using System;

    public static partial class CoreDom
    {
        /// <summary>
        /// Maps the script CharacterData type onto ICharacterData. data has both getter and setter,
        /// while length is read-only because no setter is passed. Every method requires all of its
        /// arguments, since each signature's required count equals the length of its type array.
        /// For example, substringData(2, 3) reads 2 and 3 as Int32 from positions 0 and 1 and hands
        /// them straight to Substring, with no conversion or range check in this binding.
        /// </summary>
        private static void R98(DomRegistry registry)
        {
            // Script names differ from .NET names here. appendData calls Append, insertData calls
            // Insert, and deleteData calls Delete. replaceData passes offset, count and the new
            // string, in that order, to Replace. Both mixins are included, so character data gets
            // the child-node members and the non-doctype child-node members on top of Node.
            registry.Type<ICharacterData>("CharacterData")
                .Inherits<INode>()
                .Includes<IChildNode>()
                .Includes<INonDocumentTypeChildNode>()
                .Property<String>("data", t => t.Data, (t, v) => t.Data = v)
                .Property<Int32>("length", t => t.Length)
                .Method("substringData", (t, a) => t.Substring(a.Get<Int32>(0), a.Get<Int32>(1)), new DomSignature(2, false, new[] { typeof(Int32), typeof(Int32) }))
                .Method("appendData", (t, a) => t.Append(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .Method("insertData", (t, a) => t.Insert(a.Get<Int32>(0), a.Get<String>(1)), new DomSignature(2, false, new[] { typeof(Int32), typeof(String) }))
                .Method("deleteData", (t, a) => t.Delete(a.Get<Int32>(0), a.Get<Int32>(1)), new DomSignature(2, false, new[] { typeof(Int32), typeof(Int32) }))
                .Method("replaceData", (t, a) => t.Replace(a.Get<Int32>(0), a.Get<Int32>(1), a.Get<String>(2)), new DomSignature(3, false, new[] { typeof(Int32), typeof(Int32), typeof(String) }));
        }

        /// <summary>
        /// Comment declares no members of its own. Its data, length and editing methods all reach
        /// script through the CharacterData parent registered in R98.
        /// </summary>
        private static void R99(DomRegistry registry)
        {
            // The chain stops after Inherits, so any member added later for comments alone would
            // be appended here.
            registry.Type<IComment>("Comment")
                .Inherits<ICharacterData>();
        }

        /// <summary>
        /// Optional arguments take their values from the defaults passed to a.Get. For open, the
        /// type falls back to "text/html" and the second value to null, so its signature accepts
        /// zero arguments. importNode copies shallowly unless true is passed. createNodeIterator and
        /// createTreeWalker need only the root and default to FilterSettings.All with no filter.
        /// execCommand defaults to false and an empty string.
        /// </summary>
        private static void R100(DomRegistry registry)
        {
            // Collection properties are flagged SameObject, apart from commands. embeds and
            // plugins both read t.Plugins, so the two names share one source. location is
            // registered through ForwardingProperty naming href rather than with a setter. Several
            // names differ from the .NET side: dir reads Direction, queryCommandState calls
            // IsCommandExecuted, and queryCommandIndeterm calls IsCommandIndeterminate.
            // createElement is registered twice, with one and two required arguments, so the
            // signatures tell the overloads apart. The NS variants call two-argument overloads of
            // the same methods. onreadystatechange adds and removes handlers on ReadyStateChanged.
            registry.Type<IDocument>("Document")
                .Inherits<INode>()
                .Includes<IParentNode>()
                .Includes<IGlobalEventHandlers>()
                .Includes<IDocumentStyle>()
                .Includes<INonElementParentNode>()
                .Property<IHtmlAllCollection>("all", t => t.All, null, DomPropertyFlags.SameObject)
                .Property<IHtmlCollection<IHtmlAnchorElement>>("anchors", t => t.Anchors, null, DomPropertyFlags.SameObject)
                .Property<IImplementation>("implementation", t => t.Implementation, null, DomPropertyFlags.SameObject)
                .Property<String>("designMode", t => t.DesignMode, (t, v) => t.DesignMode = v)
                .Property<String>("dir", t => t.Direction, (t, v) => t.Direction = v)
                .Property<String>("documentURI", t => t.DocumentUri)
                .Property<String>("characterSet", t => t.CharacterSet)
                .Property<String>("compatMode", t => t.CompatMode)
                .Property<String>("URL", t => t.Url)
                .Property<String>("contentType", t => t.ContentType)
                .Property<IDocumentType>("doctype", t => t.Doctype)
                .Property<IElement>("documentElement", t => t.DocumentElement)
                .Property<String>("lastModified", t => t.LastModified)
                .Property<DocumentReadyState>("readyState", t => t.ReadyState)
                .ForwardingProperty<ILocation>("location", t => t.Location, "href")
                .Property<IHtmlCollection<IHtmlFormElement>>("forms", t => t.Forms, null, DomPropertyFlags.SameObject)
                .Property<IHtmlCollection<IHtmlImageElement>>("images", t => t.Images, null, DomPropertyFlags.SameObject)
                .Property<IHtmlCollection<IHtmlScriptElement>>("scripts", t => t.Scripts, null, DomPropertyFlags.SameObject)
                .Property<IHtmlCollection<IHtmlEmbedElement>>("embeds", t => t.Plugins, null, DomPropertyFlags.SameObject)
                .Property<IHtmlCollection<IHtmlEmbedElement>>("plugins", t => t.Plugins, null, DomPropertyFlags.SameObject)
                .Property<IHtmlCollection<IElement>>("commands", t => t.Commands)
                .Property<IHtmlCollection<IElement>>("links", t => t.Links, null, DomPropertyFlags.SameObject)
                .Property<String>("title", t => t.Title, (t, v) => t.Title = v)
                .Property<IHtmlHeadElement>("head", t => t.Head)
                .Property<IHtmlElement>("body", t => t.Body, (t, v) => t.Body = v)
                .Property<String>("cookie", t => t.Cookie, (t, v) => t.Cookie = v)
                .Property<String>("origin", t => t.Origin)
                .Property<String>("domain", t => t.Domain, (t, v) => t.Domain = v)
                .Property<String>("referrer", t => t.Referrer)
                .Property<IElement>("activeElement", t => t.ActiveElement)
                .Property<IHtmlScriptElement>("currentScript", t => t.CurrentScript)
                .Property<IWindow>("defaultView", t => t.DefaultView)
                .Method("open", (t, a) => t.Open(a.Get<String>(0, "text/html"), a.Get<String>(1, null)), new DomSignature(0, false, new[] { typeof(String), typeof(String) }))
                .Method("close", (t, a) => t.Close(), new DomSignature(Array.Empty<Type>()))
                .Method("write", (t, a) => t.Write(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .Method("writeln", (t, a) => t.WriteLine(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .Method("load", (t, a) => t.Load(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .Method("getElementsByName", (t, a) => t.GetElementsByName(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .Method("getElementsByClassName", (t, a) => t.GetElementsByClassName(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .Method("getElementsByTagName", (t, a) => t.GetElementsByTagName(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .Method("getElementsByTagNameNS", (t, a) => t.GetElementsByTagName(a.Get<String>(0), a.Get<String>(1)), new DomSignature(2, false, new[] { typeof(String), typeof(String) }))
                .Method("createEvent", (t, a) => t.CreateEvent(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .Method("createRange", (t, a) => t.CreateRange(), new DomSignature(Array.Empty<Type>()))
                .Method("createComment", (t, a) => t.CreateComment(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .Method("createDocumentFragment", (t, a) => t.CreateDocumentFragment(), new DomSignature(Array.Empty<Type>()))
                .Method("createElement", (t, a) => t.CreateElement(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .Method("createElement", (t, a) => t.CreateElement(a.Get<String>(0), a.Get<ElementCreationOptions>(1)), new DomSignature(2, false, new[] { typeof(String), typeof(ElementCreationOptions) }))
                .Method("createElementNS", (t, a) => t.CreateElement(a.Get<String>(0), a.Get<String>(1)), new DomSignature(2, false, new[] { typeof(String), typeof(String) }))
                .Method("createAttribute", (t, a) => t.CreateAttribute(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .Method("createAttributeNS", (t, a) => t.CreateAttribute(a.Get<String>(0), a.Get<String>(1)), new DomSignature(2, false, new[] { typeof(String), typeof(String) }))
                .Method("createProcessingInstruction", (t, a) => t.CreateProcessingInstruction(a.Get<String>(0), a.Get<String>(1)), new DomSignature(2, false, new[] { typeof(String), typeof(String) }))
                .Method("createTextNode", (t, a) => t.CreateTextNode(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .Method("createNodeIterator", (t, a) => t.CreateNodeIterator(a.Get<INode>(0), a.Get<FilterSettings>(1, FilterSettings.All), a.Get<NodeFilter>(2, null)), new DomSignature(1, false, new[] { typeof(INode), typeof(FilterSettings), typeof(NodeFilter) }))
                .Method("createTreeWalker", (t, a) => t.CreateTreeWalker(a.Get<INode>(0), a.Get<FilterSettings>(1, FilterSettings.All), a.Get<NodeFilter>(2, null)), new DomSignature(1, false, new[] { typeof(INode), typeof(FilterSettings), typeof(NodeFilter) }))
                .Method("importNode", (t, a) => t.Import(a.Get<INode>(0), a.Get<Boolean>(1, false)), new DomSignature(1, false, new[] { typeof(INode), typeof(Boolean) }))
                .Method("adoptNode", (t, a) => t.Adopt(a.Get<INode>(0)), new DomSignature(1, false, new[] { typeof(INode) }))
                .Method("hasFocus", (t, a) => t.HasFocus(), new DomSignature(Array.Empty<Type>()))
                .Method("execCommand", (t, a) => t.ExecuteCommand(a.Get<String>(0), a.Get<Boolean>(1, false), a.Get<String>(2, "")), new DomSignature(1, false, new[] { typeof(String), typeof(Boolean), typeof(String) }))
                .Method("queryCommandEnabled", (t, a) => t.IsCommandEnabled(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .Method("queryCommandIndeterm", (t, a) => t.IsCommandIndeterminate(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .Method("queryCommandState", (t, a) => t.IsCommandExecuted(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .Method("queryCommandSupported", (t, a) => t.IsCommandSupported(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .Method("queryCommandValue", (t, a) => t.GetCommandValue(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .EventHandler("onreadystatechange", (t, h) => t.ReadyStateChanged += h, (t, h) => t.ReadyStateChanged -= h)
                .Property<IElement>("scrollingElement", t => t.GetScrollingElement())
                .Property<Boolean>("hidden", t => t.GetHidden())
                .Property<String>("visibilityState", t => t.GetVisibilityState())
                .Property<String>("charset", t => t.GetCharset())
                .Method("replaceChildren", (t, a) => t.ReplaceChildren(RestNodes(a, 0)), new DomSignature(0, true, new[] { typeof(INode[]) }));
        }

        /// <summary>
        /// Registers DocumentFragment as a Node with the parent-node and non-element-parent mixins,
        /// and adds a single method of its own.
        /// </summary>
        private static void R101(DomRegistry registry)
        {
            // replaceChildren is bound exactly as on Document. The signature requires zero
            // arguments and sets the rest flag, so a call with no nodes passes the signature.
            // RestNodes(a, 0) gathers the arguments from position 0 onward and passes them as the
            // INode[] the type array names.
            registry.Type<IDocumentFragment>("DocumentFragment")
                .Inherits<INode>()
                .Includes<IParentNode>()
                .Includes<INonElementParentNode>()
                .Method("replaceChildren", (t, a) => t.ReplaceChildren(RestNodes(a, 0)), new DomSignature(0, true, new[] { typeof(INode[]) }));
        }

        /// <summary>
        /// DocumentType exposes three read-only strings and gets child-node members through
        /// IChildNode. Unlike CharacterData, it does not include INonDocumentTypeChildNode.
        /// </summary>
        private static void R102(DomRegistry registry)
        {
            // publicId and systemId read PublicIdentifier and SystemIdentifier. No property here
            // has a setter, so script can read these values but not assign them.
            registry.Type<IDocumentType>("DocumentType")
                .Inherits<INode>()
                .Includes<IChildNode>()
                .Property<String>("name", t => t.Name)
                .Property<String>("publicId", t => t.PublicIdentifier)
                .Property<String>("systemId", t => t.SystemIdentifier);
        }

        /// <summary>
        /// All three properties are read-only, and code is exposed as an Int32. toString takes no
        /// arguments and returns whatever the target's own ToString produces, so its text depends
        /// on the IDomException implementation and not on anything set here.
        /// </summary>
        private static void R103(DomRegistry registry)
        {
            // There is no Inherits call, so this registration gives DOMException only code, name,
            // message and toString.
            registry.Type<IDomException>("DOMException")
                .Property<Int32>("code", t => t.Code)
                .Property<String>("name", t => t.Name)
                .Property<String>("message", t => t.Message)
                .Method("toString", (t, a) => t.ToString(), new DomSignature(Array.Empty<Type>()));
        }
    }
}
