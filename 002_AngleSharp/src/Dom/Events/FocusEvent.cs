namespace AngleSharp.Dom.Events;

using AngleSharp.Attributes;
using System;

/// <summary>
/// An event of an element gaining or losing the focus.
/// </summary>
[DomName("FocusEvent")]
public class FocusEvent : UiEvent
{
    /// <summary>
    /// Creates a new focus event.
    /// </summary>
    [DomConstructor]
    [DomInitDict(1)]
    public FocusEvent(String type, Boolean bubbles, Boolean cancelable, IWindow? view, Int32 detail, IEventTarget? relatedTarget)
        : base(type, bubbles, cancelable, view, detail)
    {
        Target = relatedTarget;
    }

    /// <summary>
    /// Gets the other target of the focus change.
    /// </summary>
    [DomName("relatedTarget")]
    public IEventTarget? Target { get; private set; }

    /// <summary>
    /// Sets the values of the event.
    /// </summary>
    [DomName("initFocusEvent")]
    public void Init(String type, Boolean bubbles, Boolean cancelable, IWindow? view, Int32 detail, IEventTarget? relatedTarget)
    {
        Init(type, bubbles, cancelable, view, detail);
        Target = relatedTarget;
    }
}
