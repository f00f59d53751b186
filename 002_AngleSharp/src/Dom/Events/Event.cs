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
    /// Gets the type of the event.
    /// </summary>
    [DomName("type")]
    public String Type { get; }
}
