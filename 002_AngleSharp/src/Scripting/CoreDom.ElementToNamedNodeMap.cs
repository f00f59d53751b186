/*
 * Registers how script code sees several DOM interfaces. Each R method names a script-visible type
 * in the DomRegistry, binds it to a .NET interface, and chains on properties, methods and indexers
 * that forward to that interface's members. A property gets a getter lambda and either a setter or
 * null, and every property with a null setter is read-only to scripts. A method gets a lambda that
 * reads converted arguments from the accessor a by position, plus a DomSignature whose first value
 * is the number of required arguments and whose boolean marks the method as variadic.
 */
namespace AngleSharp.Scripting;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using AngleSharp.Html;
using AngleSharp.Text;
using System;

public static partial class CoreDom
{
    /// <summary>
    /// Builds the Element registration in two chained statements that share one
    /// DomTypeRegistration, so both halves add members to the same script type.
    /// </summary>
    private static void R104(DomRegistry registry)
    {
        // Element is declared as inheriting Node and including the ParentNode, ChildNode and
        // NonDocumentTypeChildNode members. prefix, localName, namespaceURI, tagName and
        // assignedSlot have no setter. className, id, innerHTML, outerHTML and slot forward writes
        // to the element. attributes and classList are flagged SameObject. insertAdjacentHTML
        // converts its first argument to AdjacentPosition, while the later insertAdjacentElement
        // and insertAdjacentText pass the position as a plain string. The NS attribute methods
        // require every argument, so setAttributeNS needs all three.
        DomTypeRegistration<IElement> elementRegistration = registry.Type<IElement>("Element").Inherits<INode>().Includes<IParentNode>().Includes<IChildNode>().Includes<INonDocumentTypeChildNode>().Property("prefix", t => t.Prefix, null, DomPropertyFlags.None).Property("localName", t => t.LocalName, null, DomPropertyFlags.None).Property("namespaceURI", t => t.NamespaceUri, null, DomPropertyFlags.None).Property("attributes", t => t.Attributes, null, DomPropertyFlags.SameObject).Property("classList", t => t.ClassList, null, DomPropertyFlags.SameObject).Property("className", t => t.ClassName, (t, v) => t.ClassName = v, DomPropertyFlags.None).Property("id", t => t.Id, (t, v) => t.Id = v, DomPropertyFlags.None).Property("innerHTML", t => t.InnerHtml, (t, v) => t.InnerHtml = v, DomPropertyFlags.None).Property("outerHTML", t => t.OuterHtml, (t, v) => t.OuterHtml = v, DomPropertyFlags.None).Property("tagName", t => t.TagName, null, DomPropertyFlags.None).Property("assignedSlot", t => t.AssignedSlot, null, DomPropertyFlags.None).Property("slot", t => t.Slot, (t, v) => t.Slot = v, DomPropertyFlags.None).Method("insertAdjacentHTML", (t, a) => t.Insert(a.Get<AdjacentPosition>(0), a.Get<string>(1)), new DomSignature(2, false, typeof(AdjacentPosition), typeof(string))).Method("hasAttribute", (t, a) => t.HasAttribute(a.Get<string>(0)), new DomSignature(1, false, typeof(string))).Method("hasAttributeNS", (t, a) => t.HasAttribute(a.Get<string>(0), a.Get<string>(1)), new DomSignature(2, false, typeof(string), typeof(string))).Method("getAttribute", (t, a) => t.GetAttribute(a.Get<string>(0)), new DomSignature(1, false, typeof(string))).Method("getAttributeNS", (t, a) => t.GetAttribute(a.Get<string>(0), a.Get<string>(1)), new DomSignature(2, false, typeof(string), typeof(string))).Method("setAttribute", (t, a) => t.SetAttribute(a.Get<string>(0), a.Get<string>(1)), new DomSignature(2, false, typeof(string), typeof(string))).Method("setAttributeNS", (t, a) => t.SetAttribute(a.Get<string>(0), a.Get<string>(1), a.Get<string>(2)), new DomSignature(3, false, typeof(string), typeof(string), typeof(string))).Method("removeAttribute", (t, a) => t.RemoveAttribute(a.Get<string>(0)), new DomSignature(1, false, typeof(string)));
        // The chain continues the Element registration held in elementRegistration, so every member added here
        // belongs to Element. attachShadow requires no arguments: it reads the mode from the
        // "mode" member of the first argument and uses Open when that member is absent.
        // toggleAttribute passes null for a missing second argument, which leaves the force flag
        // unset. replaceChildren requires no arguments and is variadic from index 0, so scripts
        // may call it with no nodes.
        elementRegistration.Method("removeAttributeNS", (t, a) => t.RemoveAttribute(a.Get<string>(0), a.Get<string>(1)), new DomSignature(2, false, typeof(string), typeof(string))).Method("getElementsByClassName", (t, a) => t.GetElementsByClassName(a.Get<string>(0)), new DomSignature(1, false, typeof(string))).Method("getElementsByTagName", (t, a) => t.GetElementsByTagName(a.Get<string>(0)), new DomSignature(1, false, typeof(string))).Method("getElementsByTagNameNS", (t, a) => t.GetElementsByTagNameNS(a.Get<string>(0), a.Get<string>(1)), new DomSignature(2, false, typeof(string), typeof(string))).Method("matches", (t, a) => t.Matches(a.Get<string>(0)), new DomSignature(1, false, typeof(string))).Method("closest", (t, a) => t.Closest(a.Get<string>(0)), new DomSignature(1, false, typeof(string))).Method("attachShadow", (t, a) => t.AttachShadow(a.GetMember<ShadowRootMode>(0, "mode", ShadowRootMode.Open)), new DomSignature(0, false, typeof(object))).Method("toggleAttribute", (t, a) => t.ToggleAttribute(a.Get<string>(0), a.Get<bool?>(1, default)), new DomSignature(1, false, typeof(string), typeof(bool?))).Method("getAttributeNames", (t, a) => t.GetAttributeNames(), new DomSignature(Array.Empty<Type>())).Method("hasAttributes", (t, a) => t.HasAttributes(), new DomSignature(Array.Empty<Type>())).Method("insertAdjacentElement", (t, a) => t.InsertAdjacentElement(a.Get<string>(0), a.Get<IElement>(1)), new DomSignature(2, false, typeof(string), typeof(IElement))).Method("insertAdjacentText", (t, a) => t.InsertAdjacentText(a.Get<string>(0), a.Get<string>(1)), new DomSignature(2, false, typeof(string), typeof(string))).Property("inert", t => t.GetInert(), (t, v) => t.SetInert(v), DomPropertyFlags.None).Method("getAttributeNode", (t, a) => t.GetAttributeNode(a.Get<string>(0)), new DomSignature(1, false, typeof(string))).Method("getAttributeNodeNS", (t, a) => t.GetAttributeNode(a.Get<string>(0), a.Get<string>(1)), new DomSignature(2, false, typeof(string), typeof(string))).Property("shadowRoot", t => t.GetShadowRoot(), null, DomPropertyFlags.None).Method("setHTMLUnsafe", (t, a) => t.SetHtmlUnsafe(a.Get<string>(0)), new DomSignature(1, false, typeof(string))).Method("replaceChildren", (t, a) => t.ReplaceChildren(RestNodes(a, 0)), new DomSignature(0, true, typeof(INode[])));
    }

    /// <summary>
    /// Registers EventTarget with two overloads under each listener name, differing in required
    /// argument count and in the type of the third parameter.
    /// </summary>
    private static void R105(DomRegistry registry)
    {
        // The first addEventListener and removeEventListener forms require only the type. A
        // missing handler becomes null and a missing third argument becomes false, so
        // addEventListener("click") still reaches the target. The second forms require all three
        // arguments, with an options object as the third. dispatchEvent forwards the event to
        // Dispatch and returns its result to the script.
        registry.Type<IEventTarget>("EventTarget").Method("addEventListener", (t, a) => t.AddEventListener(a.Get<string>(0), a.Get<DomEventHandler>(1, null), a.Get<bool>(2, false)), new DomSignature(1, false, typeof(string), typeof(DomEventHandler), typeof(bool))).Method("addEventListener", (t, a) => t.AddEventListener(a.Get<string>(0), a.Get<DomEventHandler>(1), a.Get<AddEventListenerOptions>(2)), new DomSignature(3, false, typeof(string), typeof(DomEventHandler), typeof(AddEventListenerOptions))).Method("removeEventListener", (t, a) => t.RemoveEventListener(a.Get<string>(0), a.Get<DomEventHandler>(1, null), a.Get<bool>(2, false)), new DomSignature(1, false, typeof(string), typeof(DomEventHandler), typeof(bool))).Method("removeEventListener", (t, a) => t.RemoveEventListener(a.Get<string>(0), a.Get<DomEventHandler>(1), a.Get<EventListenerOptions>(2)), new DomSignature(3, false, typeof(string), typeof(DomEventHandler), typeof(EventListenerOptions))).Method("dispatchEvent", (t, a) => t.Dispatch(a.Get<Event>(0)), new DomSignature(1, false, typeof(Event)));
    }

    /// <summary>
    /// Registers HTMLAllCollection as a subtype of the element HTMLCollection, adding its own index
    /// and name lookups.
    /// </summary>
    private static void R106(DomRegistry registry)
    {
        // Index lookup and Collection use the same t[i] accessor, and Collection pairs it with
        // Length. NamedIndexer receives null as its second argument, so only a lookup delegate is
        // supplied for name access.
        registry.Type<IHtmlAllCollection>("HTMLAllCollection").Inherits<IHtmlCollection<IElement>>().Indexer((t, i) => t[i]).Collection(t => t.Length, (t, i) => t[i]).NamedIndexer((t, n) => t[n], null);
    }

    /// <summary>
    /// Registers DOMImplementation, whose methods create documents and doctypes.
    /// </summary>
    private static void R107(DomRegistry registry)
    {
        // createHTMLDocument requires its single argument. createDocumentType requires all three
        // strings. hasFeature requires one argument and passes null for a missing second.
        registry.Type<IImplementation>("DOMImplementation").Method("createHTMLDocument", (t, a) => t.CreateHtmlDocument(a.Get<string>(0)), new DomSignature(1, false, typeof(string))).Method("createDocumentType", (t, a) => t.CreateDocumentType(a.Get<string>(0), a.Get<string>(1), a.Get<string>(2)), new DomSignature(3, false, typeof(string), typeof(string), typeof(string))).Method("hasFeature", (t, a) => t.HasFeature(a.Get<string>(0), a.Get<string?>(1, default)), new DomSignature(1, false, typeof(string), typeof(string)));
    }

    /// <summary>
    /// Registers Location with the URL utility members included, plus its navigation methods.
    /// </summary>
    private static void R108(DomRegistry registry)
    {
        // reload and toString take no arguments. toString returns the .NET ToString result of the
        // location object.
        registry.Type<ILocation>("Location").Includes<IUrlUtilities>().Method("assign", (t, a) => t.Assign(a.Get<string>(0)), new DomSignature(1, false, typeof(string))).Method("replace", (t, a) => t.Replace(a.Get<string>(0)), new DomSignature(1, false, typeof(string))).Method("reload", (t, a) => t.Reload(), new DomSignature(Array.Empty<Type>())).Method("toString", (t, a) => t.ToString(), new DomSignature(Array.Empty<Type>()));
    }

    /// <summary>
    /// Registers MutationRecord as a type whose properties all lack setters.
    /// </summary>
    private static void R109(DomRegistry registry)
    {
        // Several script names differ from the .NET members: addedNodes reads Added, removedNodes
        // reads Removed, and oldValue reads PreviousValue. target, addedNodes and removedNodes are
        // flagged SameObject, and the remaining properties use no flags.
        registry.Type<IMutationRecord>("MutationRecord").Property("type", t => t.Type, null, DomPropertyFlags.None).Property("target", t => t.Target, null, DomPropertyFlags.SameObject).Property("addedNodes", t => t.Added, null, DomPropertyFlags.SameObject).Property("removedNodes", t => t.Removed, null, DomPropertyFlags.SameObject).Property("previousSibling", t => t.PreviousSibling, null, DomPropertyFlags.None).Property("nextSibling", t => t.NextSibling, null, DomPropertyFlags.None).Property("attributeName", t => t.AttributeName, null, DomPropertyFlags.None).Property("attributeNamespace", t => t.AttributeNamespace, null, DomPropertyFlags.None).Property("oldValue", t => t.PreviousValue, null, DomPropertyFlags.None);
    }

    /// <summary>
    /// Registers NamedNodeMap so scripts can reach attributes by method, by index and by name.
    /// </summary>
    private static void R110(DomRegistry registry)
    {
        // item takes an int and goes through the same indexer that Indexer and Collection use, so
        // map.item(0) and map[0] read the same entry. setNamedItemNS takes only the attribute and
        // calls SetNamedItemWithNamespaceUri. getNamedItemNS and removeNamedItemNS pass both
        // strings in the order received. NamedIndexer receives null for its second argument, as in
        // HTMLAllCollection.
        registry.Type<INamedNodeMap>("NamedNodeMap").Method("item", (t, a) => t[a.Get<int>(0)], new DomSignature(1, false, typeof(int))).Property("length", t => t.Length, null, DomPropertyFlags.None).Method("getNamedItem", (t, a) => t.GetNamedItem(a.Get<string>(0)), new DomSignature(1, false, typeof(string))).Method("setNamedItem", (t, a) => t.SetNamedItem(a.Get<IAttr>(0)), new DomSignature(1, false, typeof(IAttr))).Method("removeNamedItem", (t, a) => t.RemoveNamedItem(a.Get<string>(0)), new DomSignature(1, false, typeof(string))).Method("getNamedItemNS", (t, a) => t.GetNamedItem(a.Get<string>(0), a.Get<string>(1)), new DomSignature(2, false, typeof(string), typeof(string))).Method("setNamedItemNS", (t, a) => t.SetNamedItemWithNamespaceUri(a.Get<IAttr>(0)), new DomSignature(1, false, typeof(IAttr))).Method("removeNamedItemNS", (t, a) => t.RemoveNamedItem(a.Get<string>(0), a.Get<string>(1)), new DomSignature(2, false, typeof(string), typeof(string))).Indexer((t, i) => t[i]).Collection(t => t.Length, (t, i) => t[i]).NamedIndexer((t, n) => t[n], null);
    }
}
