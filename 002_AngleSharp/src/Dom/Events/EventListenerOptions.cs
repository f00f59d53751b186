namespace AngleSharp.Dom.Events;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The options of removing an event listener.
/// </summary>
[DomName("EventListenerOptions")]
public class EventListenerOptions
{
    /// <summary>
    /// Gets or sets if the listener is for the capturing phase.
    /// </summary>
    [DomName("capture")]
    public Boolean Capture { get; set; }
}
