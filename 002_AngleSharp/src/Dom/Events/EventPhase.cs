namespace AngleSharp.Dom.Events;

using AngleSharp.Attributes;

/// <summary>
/// The phases of the dispatch of an event.
/// </summary>
public enum EventPhase
{
    /// <summary>
    /// The event is not being dispatched.
    /// </summary>
    [DomName("NONE")]
    None = 0,
    /// <summary>
    /// The event goes down to the target.
    /// </summary>
    [DomName("CAPTURING_PHASE")]
    Capturing = 1,
    /// <summary>
    /// The event is at the target.
    /// </summary>
    [DomName("AT_TARGET")]
    AtTarget = 2,
    /// <summary>
    /// The event goes up from the target.
    /// </summary>
    [DomName("BUBBLING_PHASE")]
    Bubbling = 3,
}
