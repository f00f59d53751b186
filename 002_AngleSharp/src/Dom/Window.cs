namespace AngleSharp.Dom;

using AngleSharp.Browser.Dom;
using AngleSharp.Dom.Events;
using System;
using System.Collections.Concurrent;
using System.Threading;

/// <summary>
/// The window of a browsing context.
/// </summary>
public sealed partial class Window : EventTarget, IWindow
{
    private readonly ConcurrentDictionary<Int32, Timer> _timers = new();
    private readonly Object _taskLock = new();
    private Int32 _lastHandle;

    internal Window(Document document)
    {
        Document = document;
        Navigator = new Navigator(document.Context);
    }

    /// <summary>
    /// Gets the document that the window shows.
    /// </summary>
    public Document Document { get; }

    IDocument IWindow.Document => Document;

    /// <inheritdoc />
    public Boolean IsClosed { get; private set; }

    /// <inheritdoc />
    public String Status { get; set; } = String.Empty;

    /// <inheritdoc />
    public String Name { get; set; } = String.Empty;

    /// <summary>
    /// Gets the outer height, 0 as the window has no screen.
    /// </summary>
    public Int32 OuterHeight => 0;

    /// <summary>
    /// Gets the outer width, 0 as the window has no screen.
    /// </summary>
    public Int32 OuterWidth => 0;

    /// <summary>
    /// Gets the screen x, 0 as the window has no screen.
    /// </summary>
    public Int32 ScreenX => 0;

    /// <summary>
    /// Gets the screen y, 0 as the window has no screen.
    /// </summary>
    public Int32 ScreenY => 0;

    /// <summary>
    /// Gets this window, which is its own window proxy.
    /// </summary>
    public IWindow Proxy => this;

    /// <inheritdoc />
    public INavigator Navigator { get; }

    /// <summary>
    /// Closes the window: it is closed from now on, and its timers are canceled.
    /// </summary>
    public void Close()
    {
        IsClosed = true;

        foreach (var handle in _timers.Keys)
        {
            Cancel(handle);
        }
    }

    /// <summary>
    /// Does nothing, as the window has no system focus to take.
    /// </summary>
    public void Focus()
    {
    }

    /// <summary>
    /// Does nothing, as the HTML standard asks of window.blur().
    /// </summary>
    public void Blur()
    {
    }

    /// <summary>
    /// Calls the handler with this window once, after the timeout in milliseconds.
    /// </summary>
    /// <param name="handler">The handler to call.</param>
    /// <param name="timeout">The delay in milliseconds; a negative one counts as 0.</param>
    /// <returns>The handle of the timeout, greater than 0.</returns>
    public Int32 SetTimeout(Action<IWindow> handler, Int32 timeout = 0) => Start(handler, timeout, false);

    /// <summary>
    /// Calls the handler with this window every timeout milliseconds, until cleared.
    /// </summary>
    /// <param name="handler">The handler to call.</param>
    /// <param name="timeout">The period in milliseconds; a negative one counts as 0.</param>
    /// <returns>The handle of the interval, greater than 0.</returns>
    public Int32 SetInterval(Action<IWindow> handler, Int32 timeout = 0) => Start(handler, timeout, true);

    /// <summary>
    /// Cancels the timer with the given handle; an unknown handle changes nothing.
    /// </summary>
    /// <param name="handle">The handle that SetTimeout returned.</param>
    public void ClearTimeout(Int32 handle = 0) => Cancel(handle);

    /// <summary>
    /// Cancels the timer with the given handle; an unknown handle changes nothing.
    /// </summary>
    /// <param name="handle">The handle that SetInterval returned.</param>
    public void ClearInterval(Int32 handle = 0) => Cancel(handle);

    /// <inheritdoc />
    public event DomEventHandler Printed
    {
        add => AddEventListener("afterprint", value);
        remove => RemoveEventListener("afterprint", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Printing
    {
        add => AddEventListener("beforeprint", value);
        remove => RemoveEventListener("beforeprint", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Unloading
    {
        add => AddEventListener("beforeunload", value);
        remove => RemoveEventListener("beforeunload", value);
    }

    /// <inheritdoc />
    public event DomEventHandler HashChanged
    {
        add => AddEventListener("hashchange", value);
        remove => RemoveEventListener("hashchange", value);
    }

    /// <inheritdoc />
    public event DomEventHandler MessageReceived
    {
        add => AddEventListener("message", value);
        remove => RemoveEventListener("message", value);
    }

    /// <inheritdoc />
    public event DomEventHandler WentOffline
    {
        add => AddEventListener("offline", value);
        remove => RemoveEventListener("offline", value);
    }

    /// <inheritdoc />
    public event DomEventHandler WentOnline
    {
        add => AddEventListener("online", value);
        remove => RemoveEventListener("online", value);
    }

    /// <inheritdoc />
    public event DomEventHandler PageHidden
    {
        add => AddEventListener("pagehide", value);
        remove => RemoveEventListener("pagehide", value);
    }

    /// <inheritdoc />
    public event DomEventHandler PageShown
    {
        add => AddEventListener("pageshow", value);
        remove => RemoveEventListener("pageshow", value);
    }

    /// <inheritdoc />
    public event DomEventHandler PopState
    {
        add => AddEventListener("popstate", value);
        remove => RemoveEventListener("popstate", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Storage
    {
        add => AddEventListener("storage", value);
        remove => RemoveEventListener("storage", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Unloaded
    {
        add => AddEventListener("unload", value);
        remove => RemoveEventListener("unload", value);
    }

    private Int32 Start(Action<IWindow> handler, Int32 timeout, Boolean repeat)
    {
        ArgumentNullException.ThrowIfNull(handler);
        var handle = Interlocked.Increment(ref _lastHandle);
        var delay = Math.Max(timeout, 0);
        // The timer is registered before it starts, so that its first call finds it.
        var timer = new Timer(_ => Run(handle, handler, repeat));
        _timers[handle] = timer;
        timer.Change(delay, repeat ? Math.Max(delay, 1) : Timeout.Infinite);
        return handle;
    }

    private void Run(Int32 handle, Action<IWindow> handler, Boolean repeat)
    {
        // Like tasks of an event loop, the handlers run one at a time.
        lock (_taskLock)
        {
            // A call already queued when its timer was cleared must not reach the handler.
            if (repeat ? !_timers.ContainsKey(handle) : !Cancel(handle))
            {
                return;
            }

            try
            {
                handler(this);
            }
            catch (Exception ex)
            {
                // The exception is reported at the window, as the HTML standard does.
                Dispatch(new ErrorEvent("error", false, true, ex.Message, String.Empty, 0, 0, ex));
            }
        }
    }

    private Boolean Cancel(Int32 handle)
    {
        if (_timers.TryRemove(handle, out var timer))
        {
            timer.Dispose();
            return true;
        }

        return false;
    }
}
