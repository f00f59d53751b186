namespace AngleSharp.Dom.Events;

using AngleSharp.Attributes;
using System;

/// <summary>
/// An event of the user interface.
/// </summary>
[DomName("UIEvent")]
public class UiEvent : Event
{
    /// <summary>
    /// Creates a new user interface event.
    /// </summary>
    [DomConstructor]
    [DomInitDict(1)]
    public UiEvent(String type, Boolean bubbles, Boolean cancelable, IWindow? view, Int32 detail)
        : base(type, bubbles, cancelable)
    {
        View = view;
        Detail = detail;
    }

    /// <summary>
    /// Gets the window in which the event happened.
    /// </summary>
    [DomName("view")]
    public IWindow? View { get; private set; }

    /// <summary>
    /// Gets the detail of the event, e.g. the click count.
    /// </summary>
    [DomName("detail")]
    public Int32 Detail { get; private set; }

    /// <summary>
    /// Sets the type, flags, window and detail of the event.
    /// </summary>
    [DomName("initUIEvent")]
    public void Init(String type, Boolean bubbles, Boolean cancelable, IWindow? view, Int32 detail)
    {
        Init(type, bubbles, cancelable);
        View = view;
        Detail = detail;
    }
}
