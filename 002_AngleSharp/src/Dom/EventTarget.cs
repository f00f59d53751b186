namespace AngleSharp.Dom;

using AngleSharp.Dom.Events;
using AngleSharp.Text;
using System;
using System.Collections.Generic;

/// <summary>
/// A target of DOM events: it keeps the listeners and calls them when an event is dispatched.
/// </summary>
public class EventTarget : IEventTarget
{
    private List<(String Type, DomEventHandler Callback, Boolean Capture)>? _listeners;
    private HashSet<(String Type, DomEventHandler Callback, Boolean Capture)>? _once;

    /// <summary>
    /// Registers a listener for events of the given type. A null callback, or one already
    /// registered with the same type and capture flag, changes nothing.
    /// </summary>
    /// <param name="type">The type of the events.</param>
    /// <param name="callback">The listener to call.</param>
    /// <param name="capture">True, if the listener is registered for the capture phase.</param>
    public void AddEventListener(String type, DomEventHandler? callback = null, Boolean capture = false)
    {
        if (callback is not null && !(_listeners ??= new()).Contains((type, callback, capture)))
        {
            _listeners.Add((type, callback, capture));
        }
    }

    /// <summary>
    /// Registers a listener with the capture flag of the options; with once set, a newly added
    /// listener is removed before its first call. Passive and signal change nothing here, as
    /// dispatched events cannot be canceled and signals carry no state.
    /// </summary>
    /// <param name="type">The type of the events.</param>
    /// <param name="callback">The listener to call.</param>
    /// <param name="options">The options of the listener.</param>
    public void AddEventListener(String type, DomEventHandler? callback, AddEventListenerOptions options)
    {
        var isNew = callback is not null && _listeners?.Contains((type, callback, options.Capture)) != true;
        AddEventListener(type, callback, options.Capture);

        if (isNew && options.Once)
        {
            (_once ??= new()).Add((type, callback!, options.Capture));
        }
    }

    /// <summary>
    /// Removes the listener registered with the same type, callback and the capture flag of the
    /// options, if any.
    /// </summary>
    /// <param name="type">The type of the events.</param>
    /// <param name="callback">The listener to remove.</param>
    /// <param name="options">The options of the listener.</param>
    public void RemoveEventListener(String type, DomEventHandler? callback, EventListenerOptions options) =>
        RemoveEventListener(type, callback, options.Capture);

    /// <summary>
    /// Removes the listener registered with the same type, callback and capture flag, if any.
    /// </summary>
    /// <param name="type">The type of the events.</param>
    /// <param name="callback">The listener to remove.</param>
    /// <param name="capture">True, if the listener was registered for the capture phase.</param>
    public void RemoveEventListener(String type, DomEventHandler? callback = null, Boolean capture = false)
    {
        if (callback is not null)
        {
            _listeners?.Remove((type, callback, capture));
            _once?.Remove((type, callback, capture));
        }
    }

    /// <summary>
    /// Calls the listeners of the event's type with this target and the event, in the order of
    /// their registration. Listeners added or removed meanwhile do not change this dispatch.
    /// </summary>
    /// <param name="ev">The event to dispatch.</param>
    /// <returns>True, as an event here cannot be canceled.</returns>
    public Boolean Dispatch(Event ev)
    {
        if (_listeners is not null)
        {
            foreach (var listener in _listeners.ToArray())
            {
                if (listener.Type.Is(ev.Type))
                {
                    // A listener added with once is removed before it is called.
                    if (_once?.Remove(listener) == true)
                    {
                        _listeners.Remove(listener);
                    }

                    listener.Callback(this, ev);
                }
            }
        }

        return true;
    }
}
