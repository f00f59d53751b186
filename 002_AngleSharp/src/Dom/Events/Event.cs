namespace AngleSharp.Dom.Events;

using AngleSharp.Attributes;
using System;

/// <summary>
/// An event of the DOM.
/// </summary>
[DomName("Event")]
public class Event
{
    /// <summary>
    /// Creates a new event of the given type.
    /// </summary>
    /// <param name="type">The type of the event.</param>
    [DomConstructor]
    public Event(String type)
    {
        Type = type;
    }

    /// <summary>
    /// Creates a new event of the given type with the given flags.
    /// </summary>
    /// <param name="type">The type of the event.</param>
    /// <param name="bubbles">If the event goes up the tree.</param>
    /// <param name="cancelable">If the default action can be prevented.</param>
    /// <param name="composed">If the event crosses shadow boundaries.</param>
    [DomConstructor]
    [DomInitDict(1)]
    public Event(String type, Boolean bubbles, Boolean cancelable, Boolean composed = false)
    {
        Type = type;
        IsBubbling = bubbles;
        IsCancelable = cancelable;
        IsComposed = composed;
    }

    /// <summary>
    /// Gets the type of the event.
    /// </summary>
    [DomName("type")]
    public String Type { get; private set; }

    /// <summary>
    /// Gets the target to which the event was dispatched.
    /// </summary>
    [DomName("target")]
    public IEventTarget? OriginalTarget { get; internal set; }

    /// <summary>
    /// Gets the target whose listeners are currently invoked.
    /// </summary>
    [DomName("currentTarget")]
    public IEventTarget? CurrentTarget { get; internal set; }

    /// <summary>
    /// Gets the phase of the dispatch.
    /// </summary>
    [DomName("eventPhase")]
    public EventPhase Phase { get; internal set; }

    /// <summary>
    /// Gets if the event crosses shadow boundaries.
    /// </summary>
    [DomName("composed")]
    public Boolean IsComposed { get; private set; }

    /// <summary>
    /// Gets if the event goes up the tree.
    /// </summary>
    [DomName("bubbles")]
    public Boolean IsBubbling { get; private set; }

    /// <summary>
    /// Gets if the default action can be prevented.
    /// </summary>
    [DomName("cancelable")]
    public Boolean IsCancelable { get; private set; }

    /// <summary>
    /// Gets if the default action was prevented.
    /// </summary>
    [DomName("defaultPrevented")]
    public Boolean IsDefaultPrevented { get; private set; }

    /// <summary>
    /// Gets or sets if the event was raised by the user agent rather than by a script.
    /// </summary>
    [DomName("isTrusted")]
    public Boolean IsTrusted { get; set; }

    /// <summary>
    /// Gets the time at which the event was created.
    /// </summary>
    [DomName("timeStamp")]
    public DateTime Time { get; } = DateTime.Now;

    /// <summary>
    /// Gets or sets if the propagation is stopped. Setting false has no effect.
    /// </summary>
    [DomName("cancelBubble")]
    public Boolean CancelBubble
    {
        get => IsPropagationStopped;
        set => IsPropagationStopped |= value;
    }

    /// <summary>
    /// Gets or sets false if the default action is prevented. Setting true has no effect.
    /// </summary>
    [DomName("returnValue")]
    public Boolean ReturnValue
    {
        get => !IsDefaultPrevented;
        set
        {
            if (!value)
            {
                Cancel();
            }
        }
    }

    /// <summary>
    /// Gets if the propagation to further targets is stopped.
    /// </summary>
    internal Boolean IsPropagationStopped { get; set; }

    /// <summary>
    /// Gets if the propagation to further listeners is stopped.
    /// </summary>
    internal Boolean IsImmediatePropagationStopped { get; set; }

    /// <summary>
    /// Gets if the event was initialized, by its constructor or initEvent; createEvent's is not.
    /// </summary>
    internal Boolean IsInitialized { get; private set; } = true;

    /// <summary>
    /// Gets if a passive listener is being called, whose preventDefault is ignored.
    /// </summary>
    internal Boolean IsInPassiveListener { get; set; }

    /// <summary>
    /// Gets the path of the event while it is dispatched, else nothing.
    /// </summary>
    internal IEventTarget[] Path { get; set; } = Array.Empty<IEventTarget>();

    /// <summary>
    /// Returns the path of the event while it is dispatched, else nothing; a listener outside a
    /// closed shadow root does not see the nodes inside it.
    /// </summary>
    [DomName("composedPath")]
    public IEventTarget[] GetComposedPath()
    {
        var start = Array.IndexOf(Path, CurrentTarget);

        while (start > 0 && Path[start - 1] is not IShadowRoot { Mode: ShadowRootMode.Closed })
        {
            start--;
        }

        return start < 0 ? Array.Empty<IEventTarget>() : Path[start..];
    }

    /// <summary>
    /// Stops the propagation to further targets.
    /// </summary>
    [DomName("stopPropagation")]
    public void Stop() => IsPropagationStopped = true;

    /// <summary>
    /// Stops the propagation to further targets and listeners.
    /// </summary>
    [DomName("stopImmediatePropagation")]
    public void StopImmediately()
    {
        IsPropagationStopped = true;
        IsImmediatePropagationStopped = true;
    }

    /// <summary>
    /// Prevents the default action, if the event is cancelable and no passive listener calls.
    /// </summary>
    [DomName("preventDefault")]
    public void Cancel()
    {
        if (IsCancelable && !IsInPassiveListener)
        {
            IsDefaultPrevented = true;
        }
    }

    /// <summary>
    /// Sets the type and flags, unless the event is being dispatched.
    /// </summary>
    /// <param name="type">The type of the event.</param>
    /// <param name="bubbles">If the event goes up the tree.</param>
    /// <param name="cancelable">If the default action can be prevented.</param>
    [DomName("initEvent")]
    public void Init(String type, Boolean bubbles, Boolean cancelable)
    {
        if (Phase == EventPhase.None)
        {
            Type = type;
            IsBubbling = bubbles;
            IsCancelable = cancelable;
            IsDefaultPrevented = false;
            IsPropagationStopped = false;
            IsImmediatePropagationStopped = false;
            IsInitialized = true;
        }
    }

    /// <summary>
    /// Clears the initialized flag of a new event, as createEvent gives it.
    /// </summary>
    internal static Event Uninitialized(Event ev)
    {
        ev.IsInitialized = false;
        return ev;
    }
}
