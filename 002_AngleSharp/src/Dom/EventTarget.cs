namespace AngleSharp.Dom;

using AngleSharp.Dom.Events;
using AngleSharp.Text;
using System;
using System.Collections.Generic;

/// <summary>
/// A target of DOM events: it keeps the listeners and calls them when an event is dispatched.
/// </summary>
public class EventTarget
{
    private List<(String Type, DomEventHandler Callback, Boolean Capture)>? _listeners;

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
                    listener.Callback(this, ev);
                }
            }
        }

        return true;
    }
}
