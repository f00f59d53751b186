namespace AngleSharp.Dom.Events;

using AngleSharp.Attributes;
using System;

/// <summary>
/// An event of a page being shown or hidden.
/// </summary>
[DomName("PageTransitionEvent")]
public class PageTransitionEvent : Event
{
    /// <summary>
    /// Creates a new page transition event.
    /// </summary>
    [DomConstructor]
    [DomInitDict(1)]
    public PageTransitionEvent(String type, Boolean bubbles, Boolean cancelable, Boolean persisted)
        : base(type, bubbles, cancelable)
    {
        IsPersisted = persisted;
    }

    /// <summary>
    /// Gets if the page is kept in the cache.
    /// </summary>
    [DomName("persisted")]
    public Boolean IsPersisted { get; private set; }

    /// <summary>
    /// Sets the values of the event.
    /// </summary>
    [DomName("initPageTransitionEvent")]
    public void Init(String type, Boolean bubbles, Boolean cancelable, Boolean persisted)
    {
        Init(type, bubbles, cancelable);
        IsPersisted = persisted;
    }
}
