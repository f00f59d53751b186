namespace AngleSharp.Html.Dom.Events;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// A single point of contact on a touch surface.
/// </summary>
[DomName("Touch")]
public interface ITouchPoint
{
    /// <summary>
    /// Gets the identifier.
    /// </summary>
    [DomName("identifier")]
    Int32 Id { get; }

    /// <summary>
    /// Gets the target.
    /// </summary>
    [DomName("target")]
    IEventTarget? Target { get; }

    /// <summary>
    /// Gets the screen x.
    /// </summary>
    [DomName("screenX")]
    Int32 ScreenX { get; }

    /// <summary>
    /// Gets the screen y.
    /// </summary>
    [DomName("screenY")]
    Int32 ScreenY { get; }

    /// <summary>
    /// Gets the client x.
    /// </summary>
    [DomName("clientX")]
    Int32 ClientX { get; }

    /// <summary>
    /// Gets the client y.
    /// </summary>
    [DomName("clientY")]
    Int32 ClientY { get; }

    /// <summary>
    /// Gets the page x.
    /// </summary>
    [DomName("pageX")]
    Int32 PageX { get; }

    /// <summary>
    /// Gets the page y.
    /// </summary>
    [DomName("pageY")]
    Int32 PageY { get; }
}
