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
    private HashSet<(String Type, DomEventHandler Callback, Boolean Capture)>? _passive;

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
    /// listener is removed before its first call, with passive set its preventDefault is ignored.
    /// An aborted signal adds nothing, and its abort removes the listener.
    /// </summary>
    /// <param name="type">The type of the events.</param>
    /// <param name="callback">The listener to call.</param>
    /// <param name="options">The options of the listener.</param>
    public void AddEventListener(String type, DomEventHandler? callback, AddEventListenerOptions options)
    {
        if (options.Signal is { IsAborted: true })
        {
            return;
        }

        var isNew = callback is not null && _listeners?.Contains((type, callback, options.Capture)) != true;
        AddEventListener(type, callback, options.Capture);

        if (isNew && options.Once)
        {
            (_once ??= new()).Add((type, callback!, options.Capture));
        }

        if (isNew && options.Passive)
        {
            (_passive ??= new()).Add((type, callback!, options.Capture));
        }

        if (callback is not null && options.Signal is EventTarget signal)
        {
            signal.AddEventListener("abort", (sender, ev) => RemoveEventListener(type, callback, options.Capture));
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
            _passive?.Remove((type, callback, capture));
        }
    }

    /// <summary>
    /// Dispatches the event along its path, from this target through its parents: a shadow
    /// root's host when the event is composed, a document's window. Capture listeners are called
    /// from the top down, then the target's, then, when the event bubbles, the bubbling listeners
    /// upward, each target's in the order of their registration. Listeners added meanwhile are
    /// not called, removed ones no longer. An exception of a listener ends the dispatch and
    /// reaches the caller.
    /// </summary>
    /// <param name="ev">The event to dispatch, which may be neither uninitialized nor being
    /// dispatched.</param>
    /// <returns>False, if the default action was prevented.</returns>
    public Boolean Dispatch(Event ev)
    {
        if (ev.Path.Length > 0 || !ev.IsInitialized)
        {
            throw new DomException(DomError.InvalidState);
        }

        var path = new List<(EventTarget Item, EventTarget Target)>();
        var target = this;

        for (EventTarget? item = this; item is not null; item = GetParent(item, ev))
        {
            // A listener outside a shadow root sees its host as the target.
            if (path.Count > 0 && path[^1].Item is ShadowRoot)
            {
                target = item;
            }

            path.Add((item, target));
        }

        ev.Path = path.ConvertAll(m => (IEventTarget)m.Item).ToArray();

        try
        {
            for (var i = path.Count - 1; i >= 0; i--)
            {
                path[i].Item.Invoke(ev, path[i].Target, path[i].Item == path[i].Target ? EventPhase.AtTarget : EventPhase.Capturing, true);
            }

            foreach (var (item, shown) in path)
            {
                if (item == shown || ev.IsBubbling)
                {
                    item.Invoke(ev, shown, item == shown ? EventPhase.AtTarget : EventPhase.Bubbling, false);
                }
            }
        }
        finally
        {
            // The dispatch ends here also when a listener throws, so the event is no longer being
            // dispatched and can be dispatched again.
            ev.Phase = EventPhase.None;
            ev.CurrentTarget = null;
            ev.Path = Array.Empty<IEventTarget>();
            ev.OriginalTarget = path[^1].Target is Node node && node.GetRoot() is ShadowRoot ? null : path[^1].Target;
            ev.IsPropagationStopped = ev.IsImmediatePropagationStopped = ev.IsInPassiveListener = false;
        }

        return !ev.IsDefaultPrevented;
    }

    private static EventTarget? GetParent(EventTarget item, Event ev) => item switch
    {
        ShadowRoot root => ev.IsComposed ? root.Host : null,
        Document document => ev.Type.Is("load") ? null : document.DefaultView as EventTarget,
        Node node => node.Parent,
        _ => null,
    };

    private void Invoke(Event ev, EventTarget target, EventPhase phase, Boolean capture)
    {
        ev.OriginalTarget = target;

        if (_listeners is null || ev.IsPropagationStopped)
        {
            return;
        }

        ev.CurrentTarget = this;
        ev.Phase = phase;

        foreach (var listener in _listeners.ToArray())
        {
            if (listener.Type.Is(ev.Type) && listener.Capture == capture && _listeners.Contains(listener))
            {
                var passive = _passive?.Contains(listener) == true;

                // A listener added with once is removed before it is called.
                if (_once?.Contains(listener) == true)
                {
                    RemoveEventListener(listener.Type, listener.Callback, listener.Capture);
                }

                ev.IsInPassiveListener = passive;
                listener.Callback(this, ev);
                ev.IsInPassiveListener = false;

                if (ev.IsImmediatePropagationStopped)
                {
                    break;
                }
            }
        }
    }
}
