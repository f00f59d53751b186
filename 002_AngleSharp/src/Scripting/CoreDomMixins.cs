/*
 * Registers DOM mixins and interface types with a DomRegistry so that script code can reach .NET
 * DOM members under their web-facing names. Each static method takes the registry, names one
 * interface, and chains calls that bind a script name to a getter with an optional setter, to an
 * invoked method described by a DomSignature, or to an event handler. Event handlers are built
 * from an add delegate and a remove delegate. Mixins are marked WithoutInterfaceObject, while
 * ApplicationCache, History and Navigator go through Type. The methods share no state beyond the
 * registry argument.
 */
namespace AngleSharp.Scripting
{
    using global::System;
    using global::System.Collections.Generic;
    using global::AngleSharp.Browser.Dom;
    using global::AngleSharp.Dom;
    using global::AngleSharp.Dom.Events;
    using global::AngleSharp.Text;

    /// <summary>
    /// Core DOM implementations (mixins and types).
    /// </summary>
    public static partial class CoreDom
    {
        /// <summary>
        /// Binds each window-level handler property to a .NET event through a pair of delegates:
        /// the first subscribes the handler with += and the second unsubscribes it with -=, so the
        /// registry can attach and later detach the same handler.
        /// </summary>
        static void R5(DomRegistry registry)
        {
            // Script names and event names do not line up one to one. For example, onafterprint
            // wires Printed, onbeforeprint wires Printing and onbeforeunload wires Unloading, so
            // each pair must be kept by hand if an event is renamed.
            registry.Mixin<IWindowEventHandlers>("WindowEventHandlers")
                .WithoutInterfaceObject()
                .EventHandler("onafterprint", (t, h) => t.Printed += h, (t, h) => t.Printed -= h)
                .EventHandler("onbeforeprint", (t, h) => t.Printing += h, (t, h) => t.Printing -= h)
                .EventHandler("onbeforeunload", (t, h) => t.Unloading += h, (t, h) => t.Unloading -= h)
                .EventHandler("onhashchange", (t, h) => t.HashChanged += h, (t, h) => t.HashChanged -= h)
                .EventHandler("onmessage", (t, h) => t.MessageReceived += h, (t, h) => t.MessageReceived -= h)
                .EventHandler("onoffline", (t, h) => t.WentOffline += h, (t, h) => t.WentOffline -= h)
                .EventHandler("ononline", (t, h) => t.WentOnline += h, (t, h) => t.WentOnline -= h)
                .EventHandler("onpagehide", (t, h) => t.PageHidden += h, (t, h) => t.PageHidden -= h)
                .EventHandler("onpageshow", (t, h) => t.PageShown += h, (t, h) => t.PageShown -= h)
                .EventHandler("onpopstate", (t, h) => t.PopState += h, (t, h) => t.PopState -= h)
                .EventHandler("onstorage", (t, h) => t.Storage += h, (t, h) => t.Storage -= h)
                .EventHandler("onunload", (t, h) => t.Unloaded += h, (t, h) => t.Unloaded -= h);
        }

        /// <summary>
        /// In each DomSignature in this file, the leading number equals how many arguments the
        /// lambda reads without a fallback value. Here it is 0 with the rest flag set, so before(),
        /// after() and the replace calls may be made with no arguments at all.
        /// </summary>
        static void R6(DomRegistry registry)
        {
            // Each variadic method gathers the arguments from index 0 onward through RestNodes and
            // passes them as one node array. Both replaceWith and replace end in the same Replace
            // call, so a change to one script name has to be mirrored in the other. The remove
            // method takes an empty type array.
            registry.Mixin<IChildNode>("ChildNode")
                .WithoutInterfaceObject()
                .Method("before",
                    (t, a) => t.Before(RestNodes(a, 0)),
                    new DomSignature(0, true, new Type[] { typeof(INode[]) }))
                .Method("after",
                    (t, a) => t.After(RestNodes(a, 0)),
                    new DomSignature(0, true, new Type[] { typeof(INode[]) }))
                .Method("replaceWith",
                    (t, a) => t.Replace(RestNodes(a, 0)),
                    new DomSignature(0, true, new Type[] { typeof(INode[]) }))
                .Method("replace",
                    (t, a) => t.Replace(RestNodes(a, 0)),
                    new DomSignature(0, true, new Type[] { typeof(INode[]) }))
                .Method("remove",
                    (t, a) => t.Remove(),
                    new DomSignature(Array.Empty<Type>()));
        }

        static void R7(DomRegistry registry)
        {
            // Of the style entries, styleSheets alone carries SameObject, and
            // selectedStyleSheetSet is the only property given a setter. The method
            // enableStyleSheetsForSet reads one String at index 0 with no fallback, which matches
            // its required count of 1.
            registry.Mixin<IDocumentStyle>("DocumentStyle")
                .WithoutInterfaceObject()
                .Property("styleSheets",
                    t => t.StyleSheets,
                    null,
                    DomPropertyFlags.SameObject)
                .Property("selectedStyleSheetSet",
                    t => t.SelectedStyleSheetSet,
                    (t, v) => t.SelectedStyleSheetSet = v)
                .Property("lastStyleSheetSet",
                    t => t.LastStyleSheetSet,
                    null,
                    DomPropertyFlags.None)
                .Property("preferredStyleSheetSet",
                    t => t.PreferredStyleSheetSet,
                    null,
                    DomPropertyFlags.None)
                .Property("styleSheetSets",
                    t => t.StyleSheetSets,
                    null,
                    DomPropertyFlags.None)
                .Method("enableStyleSheetsForSet",
                    (t, a) => t.EnableStyleSheetsForSet(a.Get<String>(0)),
                    new DomSignature(1, false, new Type[] { typeof(String) }));
        }

        static void R8(DomRegistry registry)
        {
            // Uses the short Property overload, which takes only a getter, with no setter or flags
            // argument.
            registry.Mixin<ILinkImport>("LinkImport")
                .WithoutInterfaceObject()
                .Property("import",
                    t => t.Import);
        }

        static void R9(DomRegistry registry)
        {
            // Like LinkImport, this exposes a single getter through the short Property overload.
            registry.Mixin<ILinkStyle>("LinkStyle")
                .WithoutInterfaceObject()
                .Property("sheet",
                    t => t.Sheet);
        }

        static void R10(DomRegistry registry)
        {
            // Both sibling properties are getters with a null setter and DomPropertyFlags.None.
            registry.Mixin<INonDocumentTypeChildNode>("NonDocumentTypeChildNode")
                .WithoutInterfaceObject()
                .Property("nextElementSibling",
                    t => t.NextElementSibling,
                    null,
                    DomPropertyFlags.None)
                .Property("previousElementSibling",
                    t => t.PreviousElementSibling,
                    null,
                    DomPropertyFlags.None);
        }

        static void R11(DomRegistry registry)
        {
            // Reads the id as a String from index 0 with no fallback value, which matches the
            // required count of 1 in its signature.
            registry.Mixin<INonElementParentNode>("NonElementParentNode")
                .WithoutInterfaceObject()
                .Method("getElementById",
                    (t, a) => t.GetElementById(a.Get<String>(0)),
                    new DomSignature(1, false, new Type[] { typeof(String) }));
        }

        static void R12(DomRegistry registry)
        {
            // Here children is flagged SameObject, while the other element getters use None. The
            // methods append and prepend follow the same variadic RestNodes pattern as the
            // ChildNode methods.
            registry.Mixin<IParentNode>("ParentNode")
                .WithoutInterfaceObject()
                .Property("children",
                    t => t.Children,
                    null,
                    DomPropertyFlags.SameObject)
                .Property("firstElementChild",
                    t => t.FirstElementChild,
                    null,
                    DomPropertyFlags.None)
                .Property("lastElementChild",
                    t => t.LastElementChild,
                    null,
                    DomPropertyFlags.None)
                .Property("childElementCount",
                    t => t.ChildElementCount,
                    null,
                    DomPropertyFlags.None)
                .Method("append",
                    (t, a) => t.Append(RestNodes(a, 0)),
                    new DomSignature(0, true, new Type[] { typeof(INode[]) }))
                .Method("prepend",
                    (t, a) => t.Prepend(RestNodes(a, 0)),
                    new DomSignature(0, true, new Type[] { typeof(INode[]) }))
                .Method("querySelector",
                    (t, a) => t.QuerySelector(a.Get<String>(0)),
                    new DomSignature(1, false, new Type[] { typeof(String) }))
                .Method("querySelectorAll",
                    (t, a) =>
                    {
                        // The selector string at index 0 has no fallback, so it is always read as
                        // a required argument before the query runs.
                        var elements = t.QuerySelectorAll(a.Get<String>(0));
                        // A non-null result is wrapped in a new StaticNodeList rather than handed
                        // out as the raw collection. A null result passes through as null instead
                        // of becoming an empty list.
                        return elements != null ? new StaticNodeList(elements) : null;
                    },
                    new DomSignature(1, false, new Type[] { typeof(String) }));
        }

        static void R13(DomRegistry registry)
        {
            // Every URL part except origin has both a getter and a setter. The lowercase script
            // names map to mixed-case members, for example hostname to HostName, pathname to
            // PathName and username to UserName.
            registry.Mixin<IUrlUtilities>("URLUtils")
                .WithoutInterfaceObject()
                .Property("href",
                    t => t.Href,
                    (t, v) => t.Href = v)
                .Property("protocol",
                    t => t.Protocol,
                    (t, v) => t.Protocol = v)
                .Property("host",
                    t => t.Host,
                    (t, v) => t.Host = v)
                .Property("hostname",
                    t => t.HostName,
                    (t, v) => t.HostName = v)
                .Property("port",
                    t => t.Port,
                    (t, v) => t.Port = v)
                .Property("pathname",
                    t => t.PathName,
                    (t, v) => t.PathName = v)
                .Property("search",
                    t => t.Search,
                    (t, v) => t.Search = v)
                .Property("hash",
                    t => t.Hash,
                    (t, v) => t.Hash = v)
                .Property("username",
                    t => t.UserName,
                    (t, v) => t.UserName = v)
                .Property("password",
                    t => t.Password,
                    (t, v) => t.Password = v)
                .Property("origin",
                    t => t.Origin,
                    null,
                    DomPropertyFlags.None);
        }

        static void R14(DomRegistry registry)
        {
            // The callback is read at index 0 as an Action<IWindow>, and the delay is read at
            // index 1 with a fallback of 0. For example, setTimeout(f) calls SetTimeout(f, 0). The
            // clear methods read the handle at index 0 with a fallback of 0, so clearTimeout()
            // with no argument passes 0.
            registry.Mixin<IWindowTimers>("WindowTimers")
                .WithoutInterfaceObject()
                .Method("setTimeout",
                    (t, a) => t.SetTimeout(a.Get<Action<IWindow>>(0), a.Get<Int32>(1, 0)),
                    new DomSignature(1, false, new Type[] { typeof(Action<IWindow>) ,typeof(Int32)}))
                .Method("clearTimeout",
                    (t, a) => t.ClearTimeout(a.Get<Int32>(0, 0)),
                    new DomSignature(0, false, new Type[] { typeof(Int32) }))
                .Method("setInterval",
                    (t, a) => t.SetInterval(a.Get<Action<IWindow>>(0), a.Get<Int32>(1, 0)),
                    new DomSignature(1, false, new Type[] { typeof(Action<IWindow>), typeof(Int32) }))
                .Method("clearInterval",
                    (t, a) => t.ClearInterval(a.Get<Int32>(0, 0)),
                    new DomSignature(0, false, new Type[] { typeof(Int32) }));
        }

        static void R15(DomRegistry registry)
        {
            // Unlike the mixins above, this registers a named type that inherits IEventTarget. The
            // method swapCache maps to Swap, and its eight handler properties use the same add and
            // remove delegate pairs as WindowEventHandlers.
            registry.Type<IApplicationCache>("ApplicationCache")
                .Inherits<IEventTarget>()
                .Property("status",
                    t => t.Status)
                .Method("update",
                    (t, a) => t.Update(),
                    new DomSignature(Array.Empty<Type>()))
                .Method("abort",
                    (t, a) => t.Abort(),
                    new DomSignature(Array.Empty<Type>()))
                .Method("swapCache",
                    (t, a) => t.Swap(),
                    new DomSignature(Array.Empty<Type>()))
                .EventHandler("onchecking", (t, h) => t.Checking += h, (t, h) => t.Checking -= h)
                .EventHandler("onerror", (t, h) => t.Error += h, (t, h) => t.Error -= h)
                .EventHandler("onnoupdate", (t, h) => t.NoUpdate += h, (t, h) => t.NoUpdate -= h)
                .EventHandler("ondownloading", (t, h) => t.Downloading += h, (t, h) => t.Downloading -= h)
                .EventHandler("onprogress", (t, h) => t.Progress += h, (t, h) => t.Progress -= h)
                .EventHandler("onupdateready", (t, h) => t.UpdateReady += h, (t, h) => t.UpdateReady -= h)
                .EventHandler("oncached", (t, h) => t.Cached += h, (t, h) => t.Cached -= h)
                .EventHandler("onobsolete", (t, h) => t.Obsolete += h, (t, h) => t.Obsolete -= h);
        }

        static void R16(DomRegistry registry)
        {
            // The History type is registered without an Inherits call. A call to go() with no
            // argument becomes Go(0). The methods pushState and replaceState require the state
            // object and the title, and the third argument falls back to default(String), which is
            // null. For example, pushState(s, "t") calls PushState(s, "t", null).
            registry.Type<IHistory>("History")
                .Property("length",
                    t => t.Length)
                .Property("state",
                    t => t.State)
                .Method("go",
                    (t, a) => t.Go(a.Get<Int32>(0, 0)),
                    new DomSignature(0, false, new Type[] { typeof(Int32) }))
                .Method("back",
                    (t, a) => t.Back(),
                    new DomSignature(Array.Empty<Type>()))
                .Method("forward",
                    (t, a) => t.Forward(),
                    new DomSignature(Array.Empty<Type>()))
                .Method("pushState",
                    (t, a) => t.PushState(a.Get<Object>(0), a.Get<String>(1), a.Get<String>(2, default)),
                    new DomSignature(2, false, new Type[] { typeof(Object) ,typeof(String), typeof(String) }))
                .Method("replaceState",
                    (t, a) => t.ReplaceState(a.Get<Object>(0), a.Get<String>(1), a.Get<String>(2, default)),
                    new DomSignature(2, false, new Type[] { typeof(Object) ,typeof(String), typeof(String) }));
        }

        static void R17(DomRegistry registry)
        {
            // Registers no members of its own; everything script sees on Navigator comes from the
            // four included mixin interfaces.
            registry.Type<INavigator>("Navigator")
                .Includes<INavigatorId>()
                .Includes<INavigatorContentUtilities>()
                .Includes<INavigatorStorageUtilities>()
                .Includes<INavigatorOnline>();
        }
    }
}
