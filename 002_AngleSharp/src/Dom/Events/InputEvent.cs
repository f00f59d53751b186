namespace AngleSharp.Dom.Events;

using AngleSharp.Attributes;
using System;

/// <summary>
/// An event of a changed editable content.
/// </summary>
[DomName("InputEvent")]
public class InputEvent : Event
{
    /// <summary>
    /// Creates a new input event.
    /// </summary>
    [DomConstructor]
    [DomInitDict(1)]
    public InputEvent(String type, Boolean bubbles, Boolean cancelable, String? data)
        : base(type, bubbles, cancelable)
    {
        Data = data;
    }

    /// <summary>
    /// Gets the inserted text, if any.
    /// </summary>
    [DomName("data")]
    public String? Data { get; private set; }

    /// <summary>
    /// Sets the values of the event.
    /// </summary>
    [DomName("initInputEvent")]
    public void Init(String type, Boolean bubbles, Boolean cancelable, String? data)
    {
        Init(type, bubbles, cancelable);
        Data = data;
    }
}
