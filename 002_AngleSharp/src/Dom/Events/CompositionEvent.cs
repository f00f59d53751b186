namespace AngleSharp.Dom.Events;

using AngleSharp.Attributes;
using System;

/// <summary>
/// An event of a text composition, e.g. by an input method.
/// </summary>
[DomName("CompositionEvent")]
public class CompositionEvent : UiEvent
{
    /// <summary>
    /// Creates a new composition event.
    /// </summary>
    [DomConstructor]
    [DomInitDict(1)]
    public CompositionEvent(String type, Boolean bubbles, Boolean cancelable, IWindow? view, String? data)
        : base(type, bubbles, cancelable, view, 0)
    {
        Data = data;
    }

    /// <summary>
    /// Gets the composed text.
    /// </summary>
    [DomName("data")]
    public String? Data { get; private set; }

    /// <summary>
    /// Sets the values of the event.
    /// </summary>
    [DomName("initCompositionEvent")]
    public void Init(String type, Boolean bubbles, Boolean cancelable, IWindow? view, String? data)
    {
        Init(type, bubbles, cancelable, view, 0);
        Data = data;
    }
}
