/*
 * Registers six script-visible types with a DomRegistry: DOMRectReadOnly, Entity, Notation,
 * MutationObserver, GetRootNodeOptions and URL. Each method builds one fluent chain that starts at
 * registry.Type<T>(name) and binds web-facing names to lambdas over the .NET object. These lambdas
 * supply getters and optional setters for properties, plus methods and constructors that read
 * script arguments by position through a.Get<T>(index, fallback). In this file, the first number
 * of every DomSignature equals how many leading arguments are read without a fallback, and its
 * type list follows the argument positions, so a change to a lambda's argument reads should be
 * matched in its signature. The methods share no state beyond the registry passed in.
 */
namespace AngleSharp.Scripting
{
    using AngleSharp;
using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using AngleSharp.Dom.Geometry;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;

    public static partial class CoreDom
    {
        /// <summary>
        /// Exposes DOMRectReadOnly as a read-only rectangle. None of its properties passes a
        /// setter, so scripts can read the values but never assign them. The constructor and the
        /// static fromRect are the only ways a script creates an instance through this
        /// registration.
        /// </summary>
        private static void R187(DomRegistry registry)
        {
            // Each of the four constructor arguments falls back to 0, which is why the signature
            // requires none. For example, new DOMRectReadOnly() gives x, y, width and height of 0,
            // and new DOMRectReadOnly(5, 2) gives x=5, y=2 with zero width and height. fromRect is
            // registered with Static rather than Method, so it is called on the type, not on an
            // instance; when no argument is given, it receives default(DomRectInit). top, right,
            // bottom and left come straight from the object's own properties, so nothing is
            // computed here. toJSON simply returns whatever ToJson produces.
            registry.Type<DomRectReadOnly>("DOMRectReadOnly").
                Constructor(a => new DomRectReadOnly(a.Get<Double>(0, 0), a.Get<Double>(1, 0), a.Get<Double>(2, 0), a.Get<Double>(3, 0)), new DomSignature(0, false, typeof(Double), typeof(Double), typeof(Double), typeof(Double))).
                Static("fromRect", a => DomRectReadOnly.FromRect(a.Get<DomRectInit>(0, default(DomRectInit))), new DomSignature(0, false, typeof(DomRectInit))).
                Property<Double>("x", (t) => t.X).
                Property<Double>("y", (t) => t.Y).
                Property<Double>("width", (t) => t.Width).
                Property<Double>("height", (t) => t.Height).
                Property<Double>("top", (t) => t.Top).
                Property<Double>("right", (t) => t.Right).
                Property<Double>("bottom", (t) => t.Bottom).
                Property<Double>("left", (t) => t.Left).
                Method("toJSON", (t, a) => t.ToJson(), new DomSignature());
        }

        /// <summary>
        /// Registers Entity with the full node surface, using the same web names as the Notation
        /// registration below. nodeValue and textContent are read on the Entity itself, while the
        /// other node members go through an INode cast. Keep this split when editing, because
        /// switching the receiver may bind a different member. The entity fields are read-only.
        /// </summary>
        private static void R188(DomRegistry registry)
        {
            // childNodes passes null as its setter and is flagged SameObject, so scripts get it
            // read-only and as the same object on each read. cloneNode with no argument passes
            // false to Clone. isEqualNode is mapped to Equals.
            registry.Type<Entity>("Entity").
                Inherits<global::AngleSharp.Dom.EventTarget>().
                Property<String>("baseURI", (t) => ((global::AngleSharp.Dom.INode)t).BaseUri).
                Property<String>("nodeName", (t) => ((global::AngleSharp.Dom.INode)t).NodeName).
                Property<global::AngleSharp.Dom.INodeList>("childNodes", (t) => ((global::AngleSharp.Dom.INode)t).ChildNodes, null, DomPropertyFlags.SameObject).
                Property<global::AngleSharp.Dom.IDocument>("ownerDocument", (t) => ((global::AngleSharp.Dom.INode)t).Owner).
                Property<global::AngleSharp.Dom.IElement>("parentElement", (t) => ((global::AngleSharp.Dom.INode)t).ParentElement).
                Property<global::AngleSharp.Dom.INode>("parentNode", (t) => ((global::AngleSharp.Dom.INode)t).Parent).
                Property<global::AngleSharp.Dom.INode>("firstChild", (t) => ((global::AngleSharp.Dom.INode)t).FirstChild).
                Property<global::AngleSharp.Dom.INode>("lastChild", (t) => ((global::AngleSharp.Dom.INode)t).LastChild).
                Property<global::AngleSharp.Dom.INode>("nextSibling", (t) => ((global::AngleSharp.Dom.INode)t).NextSibling).
                Property<global::AngleSharp.Dom.INode>("previousSibling", (t) => ((global::AngleSharp.Dom.INode)t).PreviousSibling).
                Property<global::AngleSharp.Dom.NodeType>("nodeType", (t) => ((global::AngleSharp.Dom.INode)t).NodeType).
                Property<String>("nodeValue", (t) => t.NodeValue, (t, v) => t.NodeValue = v).
                Property<String>("textContent", (t) => t.TextContent, (t, v) => t.TextContent = v).
                Method("hasChildNodes", (t, a) => ((global::AngleSharp.Dom.INode)t).HasChildNodes, new DomSignature()).
                Method("cloneNode", (t, a) => ((global::AngleSharp.Dom.INode)t).Clone(a.Get<Boolean>(0, false)), new DomSignature(0, false, typeof(Boolean))).
                Method("isEqualNode", (t, a) => ((global::AngleSharp.Dom.INode)t).Equals(a.Get<global::AngleSharp.Dom.INode>(0)), new DomSignature(1, false, typeof(global::AngleSharp.Dom.INode))).
                Method("compareDocumentPosition", (t, a) => ((global::AngleSharp.Dom.INode)t).CompareDocumentPosition(a.Get<global::AngleSharp.Dom.INode>(0)), new DomSignature(1, false, typeof(global::AngleSharp.Dom.INode))).
                Method("normalize", (t, a) => ((global::AngleSharp.Dom.INode)t).Normalize(), new DomSignature()).
                Method("contains", (t, a) => ((global::AngleSharp.Dom.INode)t).Contains(a.Get<global::AngleSharp.Dom.INode>(0)), new DomSignature(1, false, typeof(global::AngleSharp.Dom.INode))).
                Method("isDefaultNamespace", (t, a) => ((global::AngleSharp.Dom.INode)t).IsDefaultNamespace(a.Get<String>(0)), new DomSignature(1, false, typeof(String))).
                Method("lookupNamespaceURI", (t, a) => ((global::AngleSharp.Dom.INode)t).LookupNamespaceUri(a.Get<String>(0)), new DomSignature(1, false, typeof(String))).
                Method("lookupPrefix", (t, a) => ((global::AngleSharp.Dom.INode)t).LookupPrefix(a.Get<String>(0)), new DomSignature(1, false, typeof(String))).
                Method("appendChild", (t, a) => ((global::AngleSharp.Dom.INode)t).AppendChild(a.Get<global::AngleSharp.Dom.INode>(0)), new DomSignature(1, false, typeof(global::AngleSharp.Dom.INode))).
                Method("insertBefore", (t, a) => ((global::AngleSharp.Dom.INode)t).InsertBefore(a.Get<global::AngleSharp.Dom.INode>(0), a.Get<global::AngleSharp.Dom.INode>(1)), new DomSignature(2, false, typeof(global::AngleSharp.Dom.INode), typeof(global::AngleSharp.Dom.INode))).
                Method("removeChild", (t, a) => ((global::AngleSharp.Dom.INode)t).RemoveChild(a.Get<global::AngleSharp.Dom.INode>(0)), new DomSignature(1, false, typeof(global::AngleSharp.Dom.INode))).
                Method("replaceChild", (t, a) => ((global::AngleSharp.Dom.INode)t).ReplaceChild(a.Get<global::AngleSharp.Dom.INode>(0), a.Get<global::AngleSharp.Dom.INode>(1)), new DomSignature(2, false, typeof(global::AngleSharp.Dom.INode), typeof(global::AngleSharp.Dom.INode))).
                Property<String>("publicId", (t) => t.PublicId).
                Property<String>("systemId", (t) => t.SystemId).
                Property<String>("notationName", (t) => t.NotationName).
                Property<String>("inputEncoding", (t) => t.InputEncoding).
                Property<String>("xmlEncoding", (t) => t.XmlEncoding).
                Property<String>("xmlVersion", (t) => t.XmlVersion);
        }

        /// <summary>
        /// Registers Notation with the same node surface as Entity, but here every node member goes
        /// through the INode cast. publicId and systemId are read-only, as on Entity.
        /// </summary>
        private static void R189(DomRegistry registry)
        {
            // Beyond the shared node members, this registration adds only publicId and systemId.
            // notationName, inputEncoding, xmlEncoding and xmlVersion appear on Entity alone.
            // childNodes is again passed a null setter with the SameObject flag, and cloneNode
            // again falls back to false. A change to the shared node member list here should be
            // mirrored in the Entity registration, or the two types will stop offering the same
            // surface to scripts.
            registry.Type<Notation>("Notation").
                Inherits<global::AngleSharp.Dom.EventTarget>().
                Property<String>("baseURI", (t) => ((global::AngleSharp.Dom.INode)t).BaseUri).
                Property<String>("nodeName", (t) => ((global::AngleSharp.Dom.INode)t).NodeName).
                Property<global::AngleSharp.Dom.INodeList>("childNodes", (t) => ((global::AngleSharp.Dom.INode)t).ChildNodes, null, DomPropertyFlags.SameObject).
                Property<global::AngleSharp.Dom.IDocument>("ownerDocument", (t) => ((global::AngleSharp.Dom.INode)t).Owner).
                Property<global::AngleSharp.Dom.IElement>("parentElement", (t) => ((global::AngleSharp.Dom.INode)t).ParentElement).
                Property<global::AngleSharp.Dom.INode>("parentNode", (t) => ((global::AngleSharp.Dom.INode)t).Parent).
                Property<global::AngleSharp.Dom.INode>("firstChild", (t) => ((global::AngleSharp.Dom.INode)t).FirstChild).
                Property<global::AngleSharp.Dom.INode>("lastChild", (t) => ((global::AngleSharp.Dom.INode)t).LastChild).
                Property<global::AngleSharp.Dom.INode>("nextSibling", (t) => ((global::AngleSharp.Dom.INode)t).NextSibling).
                Property<global::AngleSharp.Dom.INode>("previousSibling", (t) => ((global::AngleSharp.Dom.INode)t).PreviousSibling).
                Property<global::AngleSharp.Dom.NodeType>("nodeType", (t) => ((global::AngleSharp.Dom.INode)t).NodeType).
                Property<String>("nodeValue", (t) => ((global::AngleSharp.Dom.INode)t).NodeValue, (t, v) => ((global::AngleSharp.Dom.INode)t).NodeValue = v).
                Property<String>("textContent", (t) => ((global::AngleSharp.Dom.INode)t).TextContent, (t, v) => ((global::AngleSharp.Dom.INode)t).TextContent = v).
                Method("hasChildNodes", (t, a) => ((global::AngleSharp.Dom.INode)t).HasChildNodes, new DomSignature()).
                Method("cloneNode", (t, a) => ((global::AngleSharp.Dom.INode)t).Clone(a.Get<Boolean>(0, false)), new DomSignature(0, false, typeof(Boolean))).
                Method("isEqualNode", (t, a) => ((global::AngleSharp.Dom.INode)t).Equals(a.Get<global::AngleSharp.Dom.INode>(0)), new DomSignature(1, false, typeof(global::AngleSharp.Dom.INode))).
                Method("compareDocumentPosition", (t, a) => ((global::AngleSharp.Dom.INode)t).CompareDocumentPosition(a.Get<global::AngleSharp.Dom.INode>(0)), new DomSignature(1, false, typeof(global::AngleSharp.Dom.INode))).
                Method("normalize", (t, a) => ((global::AngleSharp.Dom.INode)t).Normalize(), new DomSignature()).
                Method("contains", (t, a) => ((global::AngleSharp.Dom.INode)t).Contains(a.Get<global::AngleSharp.Dom.INode>(0)), new DomSignature(1, false, typeof(global::AngleSharp.Dom.INode))).
                Method("isDefaultNamespace", (t, a) => ((global::AngleSharp.Dom.INode)t).IsDefaultNamespace(a.Get<String>(0)), new DomSignature(1, false, typeof(String))).
                Method("lookupNamespaceURI", (t, a) => ((global::AngleSharp.Dom.INode)t).LookupNamespaceUri(a.Get<String>(0)), new DomSignature(1, false, typeof(String))).
                Method("lookupPrefix", (t, a) => ((global::AngleSharp.Dom.INode)t).LookupPrefix(a.Get<String>(0)), new DomSignature(1, false, typeof(String))).
                Method("appendChild", (t, a) => ((global::AngleSharp.Dom.INode)t).AppendChild(a.Get<global::AngleSharp.Dom.INode>(0)), new DomSignature(1, false, typeof(global::AngleSharp.Dom.INode))).
                Method("insertBefore", (t, a) => ((global::AngleSharp.Dom.INode)t).InsertBefore(a.Get<global::AngleSharp.Dom.INode>(0), a.Get<global::AngleSharp.Dom.INode>(1)), new DomSignature(2, false, typeof(global::AngleSharp.Dom.INode), typeof(global::AngleSharp.Dom.INode))).
                Method("removeChild", (t, a) => ((global::AngleSharp.Dom.INode)t).RemoveChild(a.Get<global::AngleSharp.Dom.INode>(0)), new DomSignature(1, false, typeof(global::AngleSharp.Dom.INode))).
                Method("replaceChild", (t, a) => ((global::AngleSharp.Dom.INode)t).ReplaceChild(a.Get<global::AngleSharp.Dom.INode>(0), a.Get<global::AngleSharp.Dom.INode>(1)), new DomSignature(2, false, typeof(global::AngleSharp.Dom.INode), typeof(global::AngleSharp.Dom.INode))).
                Property<String>("publicId", (t) => t.PublicId).
                Property<String>("systemId", (t) => t.SystemId);
        }
        
        /// <summary>
        /// Exposes MutationObserver under its web names, which differ from the .NET ones: observe
        /// maps to Connect, disconnect to Disconnect, and takeRecords to Flush. Only the
        /// constructor and these three methods are registered, so the observer has no
        /// script-visible properties.
        /// </summary>
        private static void R190(DomRegistry registry)
        {
            // The constructor requires the callback, which has no fallback. observe requires only
            // the target node at position 0 and reads the options object at position 1 member by
            // member through GetMember. childList and subtree fall back to false. attributes,
            // characterData, attributeOldValue and characterDataOldValue are nullable and fall
            // back to null, so a member the script left out reaches Connect as null rather than as
            // false. attributeFilter is null when absent. Connect takes these values by position,
            // and several share the type Boolean?, so reordering the GetMember calls would
            // silently pass options into the wrong parameters without a compile error.
            registry.Type<MutationObserver>("MutationObserver").
                Constructor(a => new MutationObserver(a.Get<MutationCallback>(0)), new DomSignature(1, false, typeof(MutationCallback))).
                Method("disconnect", (t, a) => t.Disconnect(), new DomSignature()).
                Method("observe", (t, a) => t.Connect(a.Get<INode>(0), a.GetMember<Boolean>(1, "childList", false), a.GetMember<Boolean>(1, "subtree", false), a.GetMember<Boolean?>(1, "attributes", null), a.GetMember<Boolean?>(1, "characterData", null), a.GetMember<Boolean?>(1, "attributeOldValue", null), a.GetMember<Boolean?>(1, "characterDataOldValue", null), a.GetMember<IEnumerable<String>>(1, "attributeFilter", null)), new DomSignature(1, false, typeof(INode), typeof(Object))).
                Method("takeRecords", (t, a) => t.Flush(), new DomSignature());
        }

        /// <summary>
        /// Registers GetRootNodeOptions with a single member and no constructor, so this chain
        /// gives scripts no way to create one directly.
        /// </summary>
        private static void R191(DomRegistry registry)
        {
            // composed is a nullable Boolean with both getter and setter, so a script can read it,
            // set it, or leave it null; a null value stays distinguishable from an explicit false.
            registry.Type<GetRootNodeOptions>("GetRootNodeOptions").
                Property<Boolean?>("composed", t => t.IsComposed, (t, v) => t.IsComposed = v);
        }

        /// <summary>
        /// Exposes the URL type; the global:: qualified name picks AngleSharp.Dom.Url explicitly
        /// for the .NET type, while the web name stays URL.
        /// </summary>
        private static void R192(DomRegistry registry)
        {
            // The constructor requires the URL string at position 0; the base at position 1 falls
            // back to null, which matches the signature count of 1. origin and searchParams pass
            // no setter and are read-only, while every other string component has both a getter
            // and a setter wired to the matching .NET property. toString returns ToString and
            // toJSON returns ToJson, and neither takes arguments.
            registry.Type<global::AngleSharp.Dom.Url>("URL").
                Constructor(a => new global::AngleSharp.Dom.Url(a.Get<String>(0), a.Get<String>(1, null)), new DomSignature(1, false, typeof(String), typeof(String))).
                Property<String>("origin", (t) => t.Origin).
                Property<String>("username", (t) => t.UserName, (t, v) => t.UserName = v).
                Property<String>("password", (t) => t.Password, (t, v) => t.Password = v).
                Property<String>("hash", (t) => t.Hash, (t, v) => t.Hash = v).
                Property<String>("host", (t) => t.Host, (t, v) => t.Host = v).
                Property<String>("hostname", (t) => t.HostName, (t, v) => t.HostName = v).
                Property<String>("href", (t) => t.Href, (t, v) => t.Href = v).
                Property<String>("pathname", (t) => t.PathName, (t, v) => t.PathName = v).
                Property<String>("port", (t) => t.Port, (t, v) => t.Port = v).
                Property<String>("protocol", (t) => t.Protocol, (t, v) => t.Protocol = v).
                Property<String>("search", (t) => t.Search, (t, v) => t.Search = v).
                Property<UrlSearchParams>("searchParams", (t) => t.SearchParams).
                Method("toJSON", (t, a) => t.ToJson(), new DomSignature()).
                Method("toString", (t, a) => t.ToString(), new DomSignature());
        }
    }
}
