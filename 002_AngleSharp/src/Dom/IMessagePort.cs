namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// One end of a message channel.
/// </summary>
[DomName("MessagePort")]
public interface IMessagePort : IEventTarget
{
    /// <summary>
    /// Posts the message to the other end.
    /// </summary>
    [DomName("postMessage")]
    void Send(Object? message);

    /// <summary>
    /// Starts the delivery of messages.
    /// </summary>
    [DomName("start")]
    void Open();

    /// <summary>
    /// Disconnects the port.
    /// </summary>
    [DomName("close")]
    void Close();

    /// <summary>
    /// Fired on the message event.
    /// </summary>
    [DomName("onmessage")]
    event DomEventHandler MessageReceived;
}
