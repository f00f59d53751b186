namespace AngleSharp.Dom.Events;

using AngleSharp.Attributes;
using System;

/// <summary>
/// An event of a received message.
/// </summary>
[DomName("MessageEvent")]
public class MessageEvent : Event
{
    /// <summary>
    /// Creates a new message event.
    /// </summary>
    [DomConstructor]
    [DomInitDict(1)]
    public MessageEvent(String type, Boolean bubbles, Boolean cancelable, Object? data, String origin, String lastEventId, IWindow? source, params IMessagePort[] ports)
        : base(type, bubbles, cancelable)
    {
        Data = data;
        Origin = origin;
        LastEventId = lastEventId;
        Source = source;
        Ports = ports;
    }

    /// <summary>
    /// Gets the data of the message.
    /// </summary>
    [DomName("data")]
    public Object? Data { get; private set; }

    /// <summary>
    /// Gets the origin of the message.
    /// </summary>
    [DomName("origin")]
    public String Origin { get; private set; }

    /// <summary>
    /// Gets the id of the last event, for server-sent events.
    /// </summary>
    [DomName("lastEventId")]
    public String LastEventId { get; private set; }

    /// <summary>
    /// Gets the window that sent the message.
    /// </summary>
    [DomName("source")]
    public IWindow? Source { get; private set; }

    /// <summary>
    /// Gets the ports sent with the message.
    /// </summary>
    [DomName("ports")]
    public IMessagePort[] Ports { get; private set; }

    /// <summary>
    /// Sets the values of the event.
    /// </summary>
    [DomName("initMessageEvent")]
    public void Init(String type, Boolean bubbles, Boolean cancelable, Object? data, String origin, String lastEventId, IWindow? source, params IMessagePort[] ports)
    {
        Init(type, bubbles, cancelable);
        Data = data;
        Origin = origin;
        LastEventId = lastEventId;
        Source = source;
        Ports = ports;
    }
}
