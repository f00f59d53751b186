/*
 * Checks abort controllers and signals: aborting once with a reason, the abort event,
 * ThrowIfAborted, combined signals from AbortSignal.Any, and AbortSignal.Timeout, which aborts on
 * the window's timer.
 */
namespace AngleSharp.Io.Tests;

using AngleSharp.Dom;
using AngleSharp.Io.Dom;
using System;
using System.Threading.Tasks;
using Xunit;

public class AbortTests
{
    [Fact]
    public void AControllerAbortsItsSignalOnceWithTheReasonAndFiresAbort()
    {
        var controller = new AbortController();
        var signal = controller.Signal;
        var seen = 0;
        // Each firing adds 1 if the sender, event type and aborted state are right, and 100
        // otherwise, so a final count of 1 proves exactly one correct firing.
        signal.Aborted += (sender, ev) => seen += sender == signal && ev.Type == "abort" && signal.IsAborted ? 1 : 100;
        // Before abort, ThrowIfAborted must not throw.
        signal.ThrowIfAborted();

        controller.Abort("why");
        // A second Abort changes nothing: the reason stays why, and the event does not fire again.
        controller.Abort("again");
        var error = Assert.Throws<DomException>(signal.ThrowIfAborted);
        var plain = new AbortController();
        plain.Abort();

        Assert.Equal((1, "why"), (seen, signal.Reason));
        // The thrown error is an AbortError, and it carries the original reason under the
        // ScriptValue data key.
        Assert.Equal(("AbortError", "why"), (error.Name, error.Data["AngleSharp.ScriptValue"]));
        Assert.Equal("AbortError", Assert.Throws<DomException>(plain.Signal.ThrowIfAborted).Name);
    }

    [Fact]
    public void AnyFollowsTheFirstOfItsSignalsToAbort()
    {
        var first = new AbortController();
        var second = new AbortController();
        var any = AbortSignal.Any(new[] { first.Signal, second.Signal });
        var fired = 0;
        any.Aborted += (_, _) => fired++;
        // An already aborted input makes the combined signal aborted at once, with that input's
        // reason.
        var early = AbortSignal.Any(new[] { first.Signal, AbortSignal.Abort("done") });

        second.Abort("second");
        first.Abort("first");

        // The combined signal takes the reason of whichever input aborts first and fires once,
        // even when the other input aborts later.
        Assert.Equal((true, "second", 1), (any.IsAborted, any.Reason, fired));
        Assert.Equal((true, "done"), (early.IsAborted, early.Reason));
    }

    [Fact]
    public async Task ATimeoutSignalAbortsWithTimeoutErrorOnTheWindowsTimer()
    {
        var signal = AbortSignal.Timeout(new BrowsingContext().Window, 10);
        var aborted = new TaskCompletionSource<Object?>();
        signal.Aborted += (_, _) => aborted.SetResult(signal.Reason);

        // The ten-second wait only bounds the test if the 10 ms timer never fires.
        var reason = await aborted.Task.WaitAsync(TimeSpan.FromSeconds(10));

        Assert.Equal("TimeoutError", ((DomException)reason!).Name);
    }
}
