namespace AngleSharp.Html.Dom.Events;

using AngleSharp.Attributes;
using AngleSharp.Dom.Events;
using System;

/// <summary>
/// An event of a submitted form.
/// </summary>
[DomName("SubmitEvent")]
public class SubmitEvent : Event
{
    /// <summary>
    /// Creates a new submit event.
    /// </summary>
    [DomConstructor]
    [DomInitDict(1)]
    public SubmitEvent(String type, Boolean bubbles, Boolean cancelable, IHtmlElement? submitter)
        : base(type, bubbles, cancelable)
    {
        Submitter = submitter;
    }

    /// <summary>
    /// Gets the element that submitted the form, if any.
    /// </summary>
    [DomName("submitter")]
    public IHtmlElement? Submitter { get; }
}
