/*
 * Pairs a WritableStream with a ReadableStream, passing each written chunk through the transform
 * callback and enqueuing the result on the readable side. With no transform callback, the chunk is
 * passed on unchanged. Closing the writable side runs flush and then closes the readable one. A
 * gate task gives backpressure: it starts closed, so writes wait until the readable side's first
 * callback opens it. Each enqueue closes the gate again unless the readable side still wants more.
 * Errors cross over, so a failure on one side errors the other.
 */
namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using System;
using System.Threading.Tasks;

[DomName("TransformStream"), DomExposed("Window"), DomExposed("Worker")]
public class TransformStream
{
    private readonly TransformStreamDefaultController _controller;
    private readonly Object _sync = new();
    private TaskCompletionSource<Object?>? _gate;

    [DomConstructor]
    public TransformStream(
        Transformer? transformer = null,
        QueuingStrategy? writableStrategy = null,
        QueuingStrategy? readableStrategy = null)
    {
        var transform = transformer?.Transform;
        var flush = transformer?.Flush;
        var start = transformer?.Start;

        _gate = new TaskCompletionSource<Object?>(TaskCreationOptions.RunContinuationsAsynchronously);

        Readable = new ReadableStream(
            null,
            _ =>
            {
                OpenGate();
                return Task.CompletedTask;
            },
            reason =>
            {
                Writable.ErrorInternal(reason);
                OpenGate();
                return Task.CompletedTask;
            },
            readableStrategy?.HighWaterMark ?? 0,
            readableStrategy?.Size);

        _controller = new TransformStreamDefaultController(this);

        Writable = new WritableStream(
            start != null ? _ => start(_controller) : null,
            async (chunk, _) =>
            {
                // Every write waits on the gate before transforming, so writes stall while the
                // readable side has no room.
                await WaitForGate().ConfigureAwait(false);

                if (transform != null)
                {
                    await ErrorReadableOnFailure(() => transform(chunk, _controller)).ConfigureAwait(false);
                }
                else
                {
                    Enqueue(chunk);
                }
            },
            async () =>
            {
                if (flush != null)
                {
                    await ErrorReadableOnFailure(() => flush(_controller)).ConfigureAwait(false);
                }

                Readable.CloseInternal();
            },
            reason =>
            {
                Readable.ErrorInternal(reason);
                return Task.CompletedTask;
            },
            writableStrategy?.HighWaterMark ?? 1,
            writableStrategy?.Size);
    }

    [DomName("readable")]
    public ReadableStream Readable
    {
        get;
    }

    [DomName("writable")]
    public WritableStream Writable
    {
        get;
    }

    internal void Enqueue(Object? chunk)
    {
        // The gate is closed before enqueuing, so a write arriving meanwhile waits. If enqueuing
        // throws, the writable side is errored and the gate opened, so no write is left waiting.
        CloseGate();

        try
        {
            Readable.EnqueueInternal(chunk);
        }
        catch (Exception ex)
        {
            Writable.ErrorInternal(StreamErrors.ToReason(ex));
            OpenGate();
            throw;
        }

        // The gate reopens if the readable desired size is positive, or null, since null <= 0 is
        // false. Otherwise it stays closed until the readable side's callback opens it.
        if (!(Readable.GetDesiredSize() <= 0))
        {
            OpenGate();
        }
    }

    internal void ErrorBoth(Object? reason)
    {
        Readable.ErrorInternal(reason);
        Writable.ErrorInternal(reason);
        OpenGate();
    }

    internal void Terminate()
    {
        Readable.CloseInternal();
        Writable.ErrorInternal(new InvalidOperationException("The stream was terminated."));
        OpenGate();
    }

    internal Double? GetDesiredSize() => Readable.GetDesiredSize();

    /// <summary>
    /// A failed transform or flush errors the readable side too, so its reader does not wait
    /// forever.
    /// </summary>
    private async Task ErrorReadableOnFailure(Func<Task?> operation)
    {
        try
        {
            await (operation() ?? Task.CompletedTask).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            Readable.ErrorInternal(StreamErrors.ToReason(ex));
            throw;
        }
    }

    /// <summary>
    /// The source was made with RunContinuationsAsynchronously, so waiting writes resume off this
    /// thread and not while _sync is held.
    /// </summary>
    private void OpenGate()
    {
        lock (_sync)
        {
            var gate = _gate;
            _gate = null;
            gate?.TrySetResult(null);
        }
    }

    private void CloseGate()
    {
        lock (_sync)
        {
            _gate ??= new TaskCompletionSource<Object?>(TaskCreationOptions.RunContinuationsAsynchronously);
        }
    }

    /// <summary>
    /// A null gate means open, so the write proceeds at once.
    /// </summary>
    private Task WaitForGate()
    {
        lock (_sync)
        {
            return _gate?.Task ?? Task.CompletedTask;
        }
    }
}
