/*
 * Registers script-facing bindings for several DOM interfaces: token lists, tree walkers, the
 * window, blobs and files, audio tracks and the 2D canvas context. Each private method takes a
 * DomRegistry and binds one script type name to a .NET interface. It then chains getters with
 * optional setters, methods described by a DomSignature, event handler add and remove pairs, and,
 * for list types, an indexer plus a length-and-item collection. Base types and mixins are declared
 * with Inherits and Includes instead of repeating their members.
 */
namespace AngleSharp.Scripting;

using AngleSharp.Browser.Dom;
using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using AngleSharp.Html.Dom;
using AngleSharp.Io.Dom;
using AngleSharp.Media.Dom;
using System;
using AngleSharp;

/// <summary>
/// Represents the JS bindings from the Core.Dom.
/// </summary>
public static partial class CoreDom
{
    /// <summary>
    /// Binds DOMTokenList so that scripts can reach the token operations of ITokenList.
    /// </summary>
    private static void R124(DomRegistry registry)
    {
        // add and remove use a signature with zero fixed arguments and a trailing String[] entry,
        // and Rest<String>(a, 0) supplies the tokens from position 0 onward as one set. Length and
        // the integer indexer feed both the Indexer and the Collection registrations, so index
        // access and iteration go through the same lookup.
        registry.Type<ITokenList>("DOMTokenList")
        .Property<Int32>("length", t => t.Length)
        .Method("item", (t, a) => t[a.Get<Int32>(0)], new DomSignature(1, false, new[] { typeof(Int32) }))
        .Method("contains", (t, a) => t.Contains(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
        .Method("add", (t, a) => t.Add(Rest<String>(a, 0)), new DomSignature(0, true, new[] { typeof(String[]) }))
        .Method("remove", (t, a) => t.Remove(Rest<String>(a, 0)), new DomSignature(0, true, new[] { typeof(String[]) }))
        .Method("replace", (t, a) => t.ReplaceToken(a.Get<String>(0), a.Get<String>(1)), new DomSignature(2, false, new[] { typeof(String), typeof(String) }))
        .Property<String>("value", t => t.GetValue(), (t, v) => t.SetValue(v))
        .Method("toggle", (t, a) => t.ToggleToken(a.Get<String>(0), a.Get<Boolean?>(1, null)), new DomSignature(1, false, new[] { typeof(String), typeof(Boolean?) }))
        .Method("toString", (t, a) => t.ToString(), new DomSignature(Array.Empty<Type>()))
        .Indexer((t, i) => t[i])
        .Collection(t => t.Length, (t, i) => t[i]);
    }
    /// <summary>
    /// Binds TreeWalker; the navigation methods forward to the To* calls and take no arguments.
    /// </summary>
    private static void R125(DomRegistry registry)
    {
        // root is flagged SameObject and has no setter. currentNode is the only property with a
        // setter, so scripts can reposition the walker but cannot change its root, whatToShow
        // settings or filter.
        registry.Type<ITreeWalker>("TreeWalker")
        .Property<INode>("root", t => t.Root, flags: DomPropertyFlags.SameObject)
        .Property<INode>("currentNode", t => t.Current, (t, v) => t.Current = v)
        .Property<FilterSettings>("whatToShow", t => t.Settings)
        .Property<NodeFilter>("filter", t => t.Filter)
        .Method("nextNode", (t, a) => t.ToNext(), new DomSignature(Array.Empty<Type>()))
        .Method("previousNode", (t, a) => t.ToPrevious(), new DomSignature(Array.Empty<Type>()))
        .Method("parentNode", (t, a) => t.ToParent(), new DomSignature(Array.Empty<Type>()))
        .Method("firstChild", (t, a) => t.ToFirst(), new DomSignature(Array.Empty<Type>()))
        .Method("lastChild", (t, a) => t.ToLast(), new DomSignature(Array.Empty<Type>()))
        .Method("previousSibling", (t, a) => t.ToPreviousSibling(), new DomSignature(Array.Empty<Type>()))
        .Method("nextSibling", (t, a) => t.ToNextSibling(), new DomSignature(Array.Empty<Type>()));
    }
    /// <summary>
    /// Binds Window, layering event-target behaviour, global and window event handlers, and timers
    /// over the window's own members.
    /// </summary>
    private static void R126(DomRegistry registry)
    {
        // window, frames and self all return t.Proxy, so all three yield the same object. location
        // is registered as a forwarding property toward href rather than with a setter. For open,
        // the defaults passed to Get mean that open() with no arguments calls Open with
        // about:blank and three nulls.
        registry.Type<IWindow>("Window")
        .Inherits<IEventTarget>()
        .Includes<IGlobalEventHandlers>()
        .Includes<IWindowEventHandlers>()
        .Includes<IWindowTimers>()
        .Property<IDocument>("document", t => t.Document)
        .ForwardingProperty<ILocation>("location", t => t.Location, "href")
        .Property<Boolean>("closed", t => t.IsClosed)
        .Property<String>("status", t => t.Status, (t, v) => t.Status = v)
        .Property<String>("name", t => t.Name, (t, v) => t.Name = v)
        .Property<Int32>("outerHeight", t => t.OuterHeight)
        .Property<Int32>("outerWidth", t => t.OuterWidth)
        .Property<Int32>("screenX", t => t.ScreenX)
        .Property<Int32>("screenY", t => t.ScreenY)
        .Property<IWindow>("window", t => t.Proxy)
        .Property<IWindow>("frames", t => t.Proxy)
        .Property<IWindow>("self", t => t.Proxy)
        .Property<INavigator>("navigator", t => t.Navigator)
        .Property<IHistory>("history", t => t.History)
        .Method("close", (t, a) => t.Close(), new DomSignature(Array.Empty<Type>()))
        .Method("open", (t, a) => t.Open(a.Get<String>(0, "about:blank"), a.Get<String>(1, null), a.Get<String>(2, null), a.Get<String>(3, null)), new DomSignature(0, false, new[] { typeof(String), typeof(String), typeof(String), typeof(String) }))
        .Method("stop", (t, a) => t.Stop(), new DomSignature(Array.Empty<Type>()))
        .Method("focus", (t, a) => t.Focus(), new DomSignature(Array.Empty<Type>()))
        .Method("blur", (t, a) => t.Blur(), new DomSignature(Array.Empty<Type>()))
        .Method("alert", (t, a) => t.Alert(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
        .Method("confirm", (t, a) => t.Confirm(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
        .Method("print", (t, a) => t.Print(), new DomSignature(Array.Empty<Type>()))
        .Property<CustomElementRegistry>("customElements", t => t.CustomElements());
    }
    /// <summary>
    /// Binds Blob; size reads the interface's Length.
    /// </summary>
    private static void R127(DomRegistry registry)
    {
        // slice allows zero arguments, and its defaults cover the whole range. For example,
        // slice(5) passes start 5, end Int32.MaxValue and a null content type.
        registry.Type<IBlob>("Blob")
        .Property<Int32>("size", t => t.Length)
        .Property<String>("type", t => t.Type)
        .Property<Boolean>("isClosed", t => t.IsClosed)
        .Method("slice", (t, a) => t.Slice(a.Get<Int32>(0, 0), a.Get<Int32>(1, Int32.MaxValue), a.Get<String>(2, null)), new DomSignature(0, false, new[] { typeof(Int32), typeof(Int32), typeof(String) }))
        .Method("close", (t, a) => t.Close(), new DomSignature(Array.Empty<Type>()));
    }
    /// <summary>
    /// Binds File as a subtype of Blob, adding only name and lastModified.
    /// </summary>
    private static void R128(DomRegistry registry)
    {
        registry.Type<IFile>("File")
        .Inherits<IBlob>()
        .Property<String>("name", t => t.Name)
        .Property<DateTime>("lastModified", t => t.LastModified);
    }
    /// <summary>
    /// Binds FileList as a read-only list.
    /// </summary>
    private static void R129(DomRegistry registry)
    {
        // item, the indexer and the collection all use t[i], so each access path resolves an index
        // the same way.
        registry.Type<IFileList>("FileList")
        .Method("item", (t, a) => t[a.Get<Int32>(0)], new DomSignature(1, false, new[] { typeof(Int32) }))
        .Property<Int32>("length", t => t.Length)
        .Indexer((t, i) => t[i])
        .Collection(t => t.Length, (t, i) => t[i]);
    }
    /// <summary>
    /// Binds AudioTrack; enabled is the only writable property.
    /// </summary>
    private static void R130(DomRegistry registry)
    {
        registry.Type<IAudioTrack>("AudioTrack")
        .Property<String>("id", t => t.Id)
        .Property<String>("kind", t => t.Kind)
        .Property<String>("label", t => t.Label)
        .Property<String>("language", t => t.Language)
        .Property<Boolean>("enabled", t => t.IsEnabled, (t, v) => t.IsEnabled = v);
    }
    /// <summary>
    /// Binds AudioTrackList as an event target whose entries are audio tracks.
    /// </summary>
    private static void R131(DomRegistry registry)
    {
        // Each EventHandler entry pairs a += and a -= on the matching .NET event. Assigning or
        // clearing onchange, onaddtrack or onremovetrack therefore attaches or detaches the
        // delegate on Changed, TrackAdded or TrackRemoved.
        registry.Type<IAudioTrackList>("AudioTrackList")
        .Inherits<IEventTarget>()
        .Property<Int32>("length", t => t.Length)
        .Method("getTrackById", (t, a) => t.GetTrackById(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
        .EventHandler("onchange", (t, h) => t.Changed += h, (t, h) => t.Changed -= h)
        .EventHandler("onaddtrack", (t, h) => t.TrackAdded += h, (t, h) => t.TrackAdded -= h)
        .EventHandler("onremovetrack", (t, h) => t.TrackRemoved += h, (t, h) => t.TrackRemoved -= h)
        .Indexer((t, i) => t[i])
        .Collection(t => t.Length, (t, i) => t[i]);
    }
    /// <summary>
    /// Binds CanvasRenderingContext2D on top of the rendering context base type.
    /// </summary>
    private static void R132(DomRegistry registry)
    {
        // width and height are writable through the context itself. save and restore map to
        // SaveState and RestoreState and take no arguments.
        registry.Type<ICanvasRenderingContext2D>("CanvasRenderingContext2D")
        .Inherits<IRenderingContext>()
        .Property<IHtmlCanvasElement>("canvas", t => t.Canvas)
        .Property<Int32>("width", t => t.Width, (t, v) => t.Width = v)
        .Property<Int32>("height", t => t.Height, (t, v) => t.Height = v)
        .Method("save", (t, a) => t.SaveState(), new DomSignature(Array.Empty<Type>()))
        .Method("restore", (t, a) => t.RestoreState(), new DomSignature(Array.Empty<Type>()));
    }
}
