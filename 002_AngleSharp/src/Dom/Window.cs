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
    public INavigator Navigator { get; } = new Navigator();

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
    public event DomEventHandler Aborted
    {
        add => AddEventListener("abort", value);
        remove => RemoveEventListener("abort", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Blurred
    {
        add => AddEventListener("blur", value);
        remove => RemoveEventListener("blur", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Cancelled
    {
        add => AddEventListener("cancel", value);
        remove => RemoveEventListener("cancel", value);
    }

    /// <inheritdoc />
    public event DomEventHandler CanPlay
    {
        add => AddEventListener("canplay", value);
        remove => RemoveEventListener("canplay", value);
    }

    /// <inheritdoc />
    public event DomEventHandler CanPlayThrough
    {
        add => AddEventListener("canplaythrough", value);
        remove => RemoveEventListener("canplaythrough", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Changed
    {
        add => AddEventListener("change", value);
        remove => RemoveEventListener("change", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Clicked
    {
        add => AddEventListener("click", value);
        remove => RemoveEventListener("click", value);
    }

    /// <inheritdoc />
    public event DomEventHandler CueChanged
    {
        add => AddEventListener("cuechange", value);
        remove => RemoveEventListener("cuechange", value);
    }

    /// <inheritdoc />
    public event DomEventHandler DoubleClick
    {
        add => AddEventListener("dblclick", value);
        remove => RemoveEventListener("dblclick", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Drag
    {
        add => AddEventListener("drag", value);
        remove => RemoveEventListener("drag", value);
    }

    /// <inheritdoc />
    public event DomEventHandler DragEnd
    {
        add => AddEventListener("dragend", value);
        remove => RemoveEventListener("dragend", value);
    }

    /// <inheritdoc />
    public event DomEventHandler DragEnter
    {
        add => AddEventListener("dragenter", value);
        remove => RemoveEventListener("dragenter", value);
    }

    /// <inheritdoc />
    public event DomEventHandler DragExit
    {
        add => AddEventListener("dragexit", value);
        remove => RemoveEventListener("dragexit", value);
    }

    /// <inheritdoc />
    public event DomEventHandler DragLeave
    {
        add => AddEventListener("dragleave", value);
        remove => RemoveEventListener("dragleave", value);
    }

    /// <inheritdoc />
    public event DomEventHandler DragOver
    {
        add => AddEventListener("dragover", value);
        remove => RemoveEventListener("dragover", value);
    }

    /// <inheritdoc />
    public event DomEventHandler DragStart
    {
        add => AddEventListener("dragstart", value);
        remove => RemoveEventListener("dragstart", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Dropped
    {
        add => AddEventListener("drop", value);
        remove => RemoveEventListener("drop", value);
    }

    /// <inheritdoc />
    public event DomEventHandler DurationChanged
    {
        add => AddEventListener("durationchange", value);
        remove => RemoveEventListener("durationchange", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Emptied
    {
        add => AddEventListener("emptied", value);
        remove => RemoveEventListener("emptied", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Ended
    {
        add => AddEventListener("ended", value);
        remove => RemoveEventListener("ended", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Error
    {
        add => AddEventListener("error", value);
        remove => RemoveEventListener("error", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Focused
    {
        add => AddEventListener("focus", value);
        remove => RemoveEventListener("focus", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Input
    {
        add => AddEventListener("input", value);
        remove => RemoveEventListener("input", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Invalid
    {
        add => AddEventListener("invalid", value);
        remove => RemoveEventListener("invalid", value);
    }

    /// <inheritdoc />
    public event DomEventHandler KeyDown
    {
        add => AddEventListener("keydown", value);
        remove => RemoveEventListener("keydown", value);
    }

    /// <inheritdoc />
    public event DomEventHandler KeyPress
    {
        add => AddEventListener("keypress", value);
        remove => RemoveEventListener("keypress", value);
    }

    /// <inheritdoc />
    public event DomEventHandler KeyUp
    {
        add => AddEventListener("keyup", value);
        remove => RemoveEventListener("keyup", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Loaded
    {
        add => AddEventListener("load", value);
        remove => RemoveEventListener("load", value);
    }

    /// <inheritdoc />
    public event DomEventHandler LoadedData
    {
        add => AddEventListener("loadeddata", value);
        remove => RemoveEventListener("loadeddata", value);
    }

    /// <inheritdoc />
    public event DomEventHandler LoadedMetadata
    {
        add => AddEventListener("loadedmetadata", value);
        remove => RemoveEventListener("loadedmetadata", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Loading
    {
        add => AddEventListener("loadstart", value);
        remove => RemoveEventListener("loadstart", value);
    }

    /// <inheritdoc />
    public event DomEventHandler MouseDown
    {
        add => AddEventListener("mousedown", value);
        remove => RemoveEventListener("mousedown", value);
    }

    /// <inheritdoc />
    public event DomEventHandler MouseEnter
    {
        add => AddEventListener("mouseenter", value);
        remove => RemoveEventListener("mouseenter", value);
    }

    /// <inheritdoc />
    public event DomEventHandler MouseLeave
    {
        add => AddEventListener("mouseleave", value);
        remove => RemoveEventListener("mouseleave", value);
    }

    /// <inheritdoc />
    public event DomEventHandler MouseMove
    {
        add => AddEventListener("mousemove", value);
        remove => RemoveEventListener("mousemove", value);
    }

    /// <inheritdoc />
    public event DomEventHandler MouseOut
    {
        add => AddEventListener("mouseout", value);
        remove => RemoveEventListener("mouseout", value);
    }

    /// <inheritdoc />
    public event DomEventHandler MouseOver
    {
        add => AddEventListener("mouseover", value);
        remove => RemoveEventListener("mouseover", value);
    }

    /// <inheritdoc />
    public event DomEventHandler MouseUp
    {
        add => AddEventListener("mouseup", value);
        remove => RemoveEventListener("mouseup", value);
    }

    /// <inheritdoc />
    public event DomEventHandler MouseWheel
    {
        add => AddEventListener("mousewheel", value);
        remove => RemoveEventListener("mousewheel", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Paused
    {
        add => AddEventListener("pause", value);
        remove => RemoveEventListener("pause", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Played
    {
        add => AddEventListener("play", value);
        remove => RemoveEventListener("play", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Playing
    {
        add => AddEventListener("playing", value);
        remove => RemoveEventListener("playing", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Progress
    {
        add => AddEventListener("progress", value);
        remove => RemoveEventListener("progress", value);
    }

    /// <inheritdoc />
    public event DomEventHandler RateChanged
    {
        add => AddEventListener("ratechange", value);
        remove => RemoveEventListener("ratechange", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Resetted
    {
        add => AddEventListener("reset", value);
        remove => RemoveEventListener("reset", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Resized
    {
        add => AddEventListener("resize", value);
        remove => RemoveEventListener("resize", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Scrolled
    {
        add => AddEventListener("scroll", value);
        remove => RemoveEventListener("scroll", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Seeked
    {
        add => AddEventListener("seeked", value);
        remove => RemoveEventListener("seeked", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Seeking
    {
        add => AddEventListener("seeking", value);
        remove => RemoveEventListener("seeking", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Selected
    {
        add => AddEventListener("select", value);
        remove => RemoveEventListener("select", value);
    }

    /// <inheritdoc />
    public event DomEventHandler BeforeToggle
    {
        add => AddEventListener("beforetoggle", value);
        remove => RemoveEventListener("beforetoggle", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Shown
    {
        add => AddEventListener("show", value);
        remove => RemoveEventListener("show", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Stalled
    {
        add => AddEventListener("stalled", value);
        remove => RemoveEventListener("stalled", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Submitted
    {
        add => AddEventListener("submit", value);
        remove => RemoveEventListener("submit", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Suspended
    {
        add => AddEventListener("suspend", value);
        remove => RemoveEventListener("suspend", value);
    }

    /// <inheritdoc />
    public event DomEventHandler TimeUpdated
    {
        add => AddEventListener("timeupdate", value);
        remove => RemoveEventListener("timeupdate", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Toggled
    {
        add => AddEventListener("toggle", value);
        remove => RemoveEventListener("toggle", value);
    }

    /// <inheritdoc />
    public event DomEventHandler VolumeChanged
    {
        add => AddEventListener("volumechange", value);
        remove => RemoveEventListener("volumechange", value);
    }

    /// <inheritdoc />
    public event DomEventHandler Waiting
    {
        add => AddEventListener("waiting", value);
        remove => RemoveEventListener("waiting", value);
    }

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
