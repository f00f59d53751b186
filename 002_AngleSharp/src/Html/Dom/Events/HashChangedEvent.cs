namespace AngleSharp.Html.Dom.Events;

using AngleSharp.Attributes;
using AngleSharp.Dom.Events;
using System;

/// <summary>
/// An event of a changed fragment of the address.
/// </summary>
[DomName("HashChangeEvent")]
public class HashChangedEvent : Event
{
    /// <summary>
    /// Creates a new hash change event.
    /// </summary>
    [DomConstructor]
    [DomInitDict(1)]
    public HashChangedEvent(String type, Boolean bubbles, Boolean cancelable, String? oldUrl, String? newUrl)
        : base(type, bubbles, cancelable)
    {
        PreviousUrl = oldUrl;
        CurrentUrl = newUrl;
    }

    /// <summary>
    /// Gets the address before the change.
    /// </summary>
    [DomName("oldURL")]
    public String? PreviousUrl { get; private set; }

    /// <summary>
    /// Gets the address after the change.
    /// </summary>
    [DomName("newURL")]
    public String? CurrentUrl { get; private set; }

    /// <summary>
    /// Sets the values of the event.
    /// </summary>
    [DomName("initHashChangeEvent")]
    public void Init(String type, Boolean bubbles, Boolean cancelable, String? oldUrl, String? newUrl)
    {
        Init(type, bubbles, cancelable);
        PreviousUrl = oldUrl;
        CurrentUrl = newUrl;
    }
}
