/*
 * Checks the window's event handler properties and its timers. Adding or removing a handler
 * through Clicked and HashChanged listens for "click" and "hashchange". setTimeout calls its
 * handler once with the window and returns positive, increasing ids, and a cleared timeout or
 * interval stops calling its handler. An exception thrown in a timer is raised as an ErrorEvent on
 * the window. Timers fire apart from the test thread, so the tests wait on events with a time
 * limit.
 */
namespace AngleSharp.Tests;

using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using System;
using System.Threading;
using Xunit;

public class WindowTests
{
    /// <summary>
    /// Limits each wait, so a timer that never fires makes the test fail instead of hanging.
    /// </summary>
    private static readonly TimeSpan Bound = TimeSpan.FromSeconds(5);

    [Fact]
    public void EventHandlerPropertyListensToTheOnNameWithoutOn()
    {
        IWindow window = new BrowsingContext().Window;
        var clicks = 0;
        var hashChanges = 0;
        DomEventHandler onClick = (_, _) => clicks++;
        DomEventHandler onHashChange = (_, _) => hashChanges++;

        window.Clicked += onClick;
        window.HashChanged += onHashChange;
        window.Dispatch(new Event("click"));
        window.Dispatch(new Event("hashchange"));
        window.Clicked -= onClick;
        // The handler was removed, so this click is not counted.
        window.Dispatch(new Event("click"));

        Assert.Equal(1, clicks);
        Assert.Equal(1, hashChanges);
    }

    [Fact]
    public void SetTimeoutCallsTheHandlerOnceWithTheWindow()
    {
        var window = new BrowsingContext().Window;
        using var fired = new ManualResetEventSlim();
        IWindow? received = null;

        var first = window.SetTimeout(w => { received = w; fired.Set(); }, 10);
        // The second timer is used only to compare its id with the first one.
        var second = window.SetTimeout(_ => { });

        Assert.True(fired.Wait(Bound));
        Assert.Same(window, received);
        Assert.True(first > 0 && second > first);
    }

    [Fact]
    public void ClearedTimersDoNotCallTheirHandlers()
    {
        var window = new BrowsingContext().Window;
        using var witness = new ManualResetEventSlim();
        using var started = new ManualResetEventSlim();
        var cleared = 0;
        var ticks = 0;
        var interval = 0;

        // The timeout is cleared at once, so its handler must never run.
        window.ClearTimeout(window.SetTimeout(_ => cleared++, 20));
        // interval is read inside the handler. The handler first waits on started, which is only
        // set after SetInterval returns and interval has been assigned.
        interval = window.SetInterval(_ =>
        {
            started.Wait(Bound);

            if (++ticks == 3)
            {
                window.ClearInterval(interval);
                // The 200 ms wait leaves time for any further ticks to show up if ClearInterval
                // did not stop the interval.
                window.SetTimeout(_ => witness.Set(), 200);
            }
        }, 10);
        started.Set();

        Assert.True(witness.Wait(Bound));
        Assert.Equal(0, cleared);
        Assert.Equal(3, ticks);
    }

    [Fact]
    public void ExceptionInATimerIsReportedAsErrorEvent()
    {
        var window = new BrowsingContext().Window;
        using var reported = new ManualResetEventSlim();
        Exception? error = null;
        ((IWindow)window).Error += (_, ev) => { error = (ev as ErrorEvent)?.Error; reported.Set(); };

        // The exception must not escape the timer; the test expects it as the Error of an
        // ErrorEvent.
        window.SetTimeout(_ => throw new InvalidOperationException("boom"));

        Assert.True(reported.Wait(Bound));
        Assert.IsType<InvalidOperationException>(error);
    }
}
