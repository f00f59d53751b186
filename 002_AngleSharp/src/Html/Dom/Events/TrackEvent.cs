namespace AngleSharp.Html.Dom.Events;

using AngleSharp.Attributes;
using AngleSharp.Dom.Events;
using System;

/// <summary>
/// An event of a track added to or removed from a media element.
/// </summary>
[DomName("TrackEvent")]
public class TrackEvent : Event
{
    /// <summary>
    /// Creates a new track event.
    /// </summary>
    [DomConstructor]
    [DomInitDict(1)]
    public TrackEvent(String type, Boolean bubbles, Boolean cancelable, Object? track)
        : base(type, bubbles, cancelable)
    {
        Track = track;
    }

    /// <summary>
    /// Gets the audio, video or text track of the event.
    /// </summary>
    [DomName("track")]
    public Object? Track { get; private set; }

    /// <summary>
    /// Sets the values of the event.
    /// </summary>
    [DomName("initTrackEvent")]
    public void Init(String type, Boolean bubbles, Boolean cancelable, Object? track)
    {
        Init(type, bubbles, cancelable);
        Track = track;
    }
}
