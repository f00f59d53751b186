namespace AngleSharp.Dom.Events;

using AngleSharp.Attributes;
using System;

/// <summary>
/// An event that carries any data of the application.
/// </summary>
[DomName("CustomEvent")]
public class CustomEvent : Event
{
    /// <summary>
    /// Creates a new custom event.
    /// </summary>
    [DomConstructor]
    [DomInitDict(1)]
    public CustomEvent(String type, Boolean bubbles, Boolean cancelable, Object? details)
        : base(type, bubbles, cancelable)
    {
        Details = details;
    }

    /// <summary>
    /// Gets the data of the event.
    /// </summary>
    [DomName("detail")]
    public Object? Details { get; private set; }

    /// <summary>
    /// Sets the values of the event.
    /// </summary>
    [DomName("initCustomEvent")]
    public void Init(String type, Boolean bubbles, Boolean cancelable, Object? details)
    {
        Init(type, bubbles, cancelable);
        Details = details;
    }
}
