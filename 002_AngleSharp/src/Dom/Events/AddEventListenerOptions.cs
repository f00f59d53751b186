namespace AngleSharp.Dom.Events;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The options of adding an event listener.
/// </summary>
[DomName("AddEventListenerOptions")]
public class AddEventListenerOptions : EventListenerOptions
{
    /// <summary>
    /// Gets or sets if the listener is removed after its first call.
    /// </summary>
    [DomName("once")]
    public Boolean Once { get; set; }

    /// <summary>
    /// Gets or sets if the listener never prevents the default action.
    /// </summary>
    [DomName("passive")]
    public Boolean Passive { get; set; }

    /// <summary>
    /// Gets or sets the signal that removes the listener when aborted.
    /// </summary>
    [DomName("signal")]
    public IAbortSignal? Signal { get; set; }
}
