namespace AngleSharp.Dom;

using AngleSharp.Dom.Events;
using System;

/// <summary>
/// A listener of DOM events.
/// </summary>
/// <param name="sender">The target on which the event is dispatched.</param>
/// <param name="ev">The event.</param>
public delegate void DomEventHandler(Object sender, Event ev);
