namespace AngleSharp.Html.Dom.Events;

using AngleSharp.Attributes;
using AngleSharp.Dom.Events;
using System;

/// <summary>
/// An event of a popover or details element that opens or closes.
/// </summary>
[DomName("ToggleEvent")]
public class ToggleEvent : Event
{
    /// <summary>
    /// Creates a new toggle event.
    /// </summary>
    [DomConstructor]
    [DomInitDict(1)]
    public ToggleEvent(String type, Boolean bubbles, Boolean cancelable, String oldState, String newState)
        : base(type, bubbles, cancelable)
    {
        OldState = oldState;
        NewState = newState;
    }

    /// <summary>
    /// Gets the state before the change, "open" or "closed".
    /// </summary>
    [DomName("oldState")]
    public String OldState { get; }

    /// <summary>
    /// Gets the state after the change, "open" or "closed".
    /// </summary>
    [DomName("newState")]
    public String NewState { get; }
}
