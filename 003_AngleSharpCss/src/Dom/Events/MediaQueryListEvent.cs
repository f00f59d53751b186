namespace AngleSharp.Css.Dom.Events;

using AngleSharp.Attributes;
using AngleSharp.Dom.Events;
using System;

/// <summary>
/// The change event of a media query list.
/// </summary>
[DomName("MediaQueryListEvent")]
public class MediaQueryListEvent : Event
{
    /// <summary>
    /// Creates a new event.
    /// </summary>
    [DomConstructor]
    [DomInitDict(1)]
    public MediaQueryListEvent(String type, Boolean bubbles = false, Boolean cancelable = false, String? media = null, Boolean matches = false)
        : base(type, bubbles, cancelable)
    {
        Media = media ?? String.Empty;
        IsMatch = matches;
    }

    /// <summary>
    /// Gets the serialized media query.
    /// </summary>
    [DomName("media")]
    public String Media { get; private set; }

    /// <summary>
    /// Gets whether the query matches now.
    /// </summary>
    [DomName("matches")]
    public Boolean IsMatch { get; private set; }

    /// <summary>
    /// Sets the values of the event.
    /// </summary>
    [DomName("initMediaQueryListEvent")]
    public void Init(String type, Boolean bubbles, Boolean cancelable, String? media, Boolean matches)
    {
        Init(type, bubbles, cancelable);
        Media = media ?? String.Empty;
        IsMatch = matches;
    }
}
