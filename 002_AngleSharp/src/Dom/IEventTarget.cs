namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom.Events;
using System;

/// <summary>
/// An object that receives events and may have listeners for them.
/// </summary>
[DomName("EventTarget")]
public interface IEventTarget
{
    /// <summary>
    /// Registers an event listener for the given type.
    /// </summary>
    [DomName("addEventListener")]
    void AddEventListener(String type, DomEventHandler? callback = null, Boolean capture = false);

    /// <summary>
    /// Registers an event listener for the given type with the given options.
    /// </summary>
    [DomName("addEventListener")]
    void AddEventListener(String type, DomEventHandler? callback, AddEventListenerOptions options);

    /// <summary>
    /// Removes a previously registered event listener.
    /// </summary>
    [DomName("removeEventListener")]
    void RemoveEventListener(String type, DomEventHandler? callback = null, Boolean capture = false);

    /// <summary>
    /// Removes a previously registered event listener with the given options.
    /// </summary>
    [DomName("removeEventListener")]
    void RemoveEventListener(String type, DomEventHandler? callback, EventListenerOptions options);

    /// <summary>
    /// Dispatches the event to this target and returns false if it was canceled.
    /// </summary>
    [DomName("dispatchEvent")]
    Boolean Dispatch(Event ev);
}
