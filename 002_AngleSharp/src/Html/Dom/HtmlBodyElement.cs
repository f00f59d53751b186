/*
 * Routes the window event handlers set on a body element to the window of its owner document. The
 * body keeps no listeners of its own: each add or remove goes through Listen to the Window's own
 * listener list, so a handler added through the body can be removed through the window, and the
 * reverse.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using System;

/// <summary>
/// The body element: its window event handlers are those of the document's window.
/// </summary>
sealed class HtmlBodyElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlBodyElement
{
    /// <summary>
    /// Each add and remove pair must name the same event type, or a handler added here could never
    /// be removed.
    /// </summary>
    public event DomEventHandler Printed { add => Listen("afterprint", value, true); remove => Listen("afterprint", value, false); }
    public event DomEventHandler Printing { add => Listen("beforeprint", value, true); remove => Listen("beforeprint", value, false); }
    public event DomEventHandler Unloading { add => Listen("beforeunload", value, true); remove => Listen("beforeunload", value, false); }
    public event DomEventHandler HashChanged { add => Listen("hashchange", value, true); remove => Listen("hashchange", value, false); }
    public event DomEventHandler MessageReceived { add => Listen("message", value, true); remove => Listen("message", value, false); }
    public event DomEventHandler WentOffline { add => Listen("offline", value, true); remove => Listen("offline", value, false); }
    public event DomEventHandler WentOnline { add => Listen("online", value, true); remove => Listen("online", value, false); }
    public event DomEventHandler PageHidden { add => Listen("pagehide", value, true); remove => Listen("pagehide", value, false); }
    public event DomEventHandler PageShown { add => Listen("pageshow", value, true); remove => Listen("pageshow", value, false); }
    public event DomEventHandler PopState { add => Listen("popstate", value, true); remove => Listen("popstate", value, false); }
    public event DomEventHandler Storage { add => Listen("storage", value, true); remove => Listen("storage", value, false); }
    public event DomEventHandler Unloaded { add => Listen("unload", value, true); remove => Listen("unload", value, false); }

    /// <summary>
    /// Registers or unregisters the handler on the owner's DefaultView, the document's window.
    /// </summary>
    private void Listen(String type, DomEventHandler handler, Boolean add)
    {
        // If the body has no owner or the owner has no window, neither branch does anything and no
        // error is raised, so a handler added then is silently lost.
        if (add)
        {
            Owner?.DefaultView?.AddEventListener(type, handler);
        }
        else
        {
            Owner?.DefaultView?.RemoveEventListener(type, handler);
        }
    }
}
