namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The timers of a window.
/// </summary>
[DomName("WindowTimers")]
[DomNoInterfaceObject]
public interface IWindowTimers
{
    /// <summary>
    /// Runs the handler once after the timeout in milliseconds and returns its handle.
    /// </summary>
    [DomName("setTimeout")]
    Int32 SetTimeout(Action<IWindow> handler, Int32 timeout = 0);

    /// <summary>
    /// Cancels the timeout with the given handle.
    /// </summary>
    [DomName("clearTimeout")]
    void ClearTimeout(Int32 handle = 0);

    /// <summary>
    /// Runs the handler every timeout milliseconds and returns its handle.
    /// </summary>
    [DomName("setInterval")]
    Int32 SetInterval(Action<IWindow> handler, Int32 timeout = 0);

    /// <summary>
    /// Cancels the interval with the given handle.
    /// </summary>
    [DomName("clearInterval")]
    void ClearInterval(Int32 handle = 0);
}
