namespace AngleSharp.Dom.Events;

using AngleSharp.Attributes;
using AngleSharp.Dom;

/// <summary>
/// The event handlers of a window.
/// </summary>
[DomName("WindowEventHandlers")]
[DomNoInterfaceObject]
public interface IWindowEventHandlers
{
    /// <summary>
    /// Fired on the afterprint event.
    /// </summary>
    [DomName("onafterprint")]
    event DomEventHandler Printed;

    /// <summary>
    /// Fired on the beforeprint event.
    /// </summary>
    [DomName("onbeforeprint")]
    event DomEventHandler Printing;

    /// <summary>
    /// Fired on the beforeunload event.
    /// </summary>
    [DomName("onbeforeunload")]
    event DomEventHandler Unloading;

    /// <summary>
    /// Fired on the hashchange event.
    /// </summary>
    [DomName("onhashchange")]
    event DomEventHandler HashChanged;

    /// <summary>
    /// Fired on the message event.
    /// </summary>
    [DomName("onmessage")]
    event DomEventHandler MessageReceived;

    /// <summary>
    /// Fired on the offline event.
    /// </summary>
    [DomName("onoffline")]
    event DomEventHandler WentOffline;

    /// <summary>
    /// Fired on the online event.
    /// </summary>
    [DomName("ononline")]
    event DomEventHandler WentOnline;

    /// <summary>
    /// Fired on the pagehide event.
    /// </summary>
    [DomName("onpagehide")]
    event DomEventHandler PageHidden;

    /// <summary>
    /// Fired on the pageshow event.
    /// </summary>
    [DomName("onpageshow")]
    event DomEventHandler PageShown;

    /// <summary>
    /// Fired on the popstate event.
    /// </summary>
    [DomName("onpopstate")]
    event DomEventHandler PopState;

    /// <summary>
    /// Fired on the storage event.
    /// </summary>
    [DomName("onstorage")]
    event DomEventHandler Storage;

    /// <summary>
    /// Fired on the unload event.
    /// </summary>
    [DomName("onunload")]
    event DomEventHandler Unloaded;
}
