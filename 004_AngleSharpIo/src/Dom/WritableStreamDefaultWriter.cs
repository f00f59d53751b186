/*
 * Locks a WritableStream to one writer, attaching it in the constructor. Write, close, abort,
 * ready and desired size forward to the stream until ReleaseLock clears the reference. After that,
 * each task-returning call is faulted and DesiredSize is null.
 */
namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using System;
using System.Threading.Tasks;

[DomName("WritableStreamDefaultWriter"), DomExposed("Window"), DomExposed("Worker")]
public sealed class WritableStreamDefaultWriter
{
    /// <summary>
    /// Settled only through TrySet calls, so the first of close, error or release decides its
    /// outcome and later settles are ignored.
    /// </summary>
    private readonly TaskCompletionSource<Object?> _closed =
        new(TaskCreationOptions.RunContinuationsAsynchronously);

    private WritableStream? _stream;

    [DomConstructor]
    public WritableStreamDefaultWriter(WritableStream stream)
    {
        _stream = stream ?? throw new ArgumentNullException(nameof(stream));
        // Attaching throws if another writer already holds the stream.
        stream.AttachWriter(this);
    }

    [DomName("closed")]
    public Task Closed => _closed.Task;

    [DomName("ready")]
    public Task Ready => _stream?.GetReady() ?? ReleasedError();

    [DomName("desiredSize")]
    public Double? DesiredSize => _stream?.GetDesiredSize();

    [DomName("write")]
    public Task Write(Object? chunk = null)
    {
        return _stream?.WriteChunk(chunk) ?? ReleasedError();
    }

    [DomName("close")]
    public Task Close()
    {
        return _stream?.CloseInternal() ?? ReleasedError();
    }

    [DomName("abort")]
    public Task Abort(Object? reason = null)
    {
        return _stream?.AbortInternal(reason) ?? ReleasedError();
    }

    [DomName("releaseLock")]
    public void ReleaseLock()
    {
        var stream = _stream;
        _stream = null;
        stream?.ReleaseWriter(this);
    }

    internal void SettleClosed(Exception? error)
    {
        if (error == null)
        {
            _closed.TrySetResult(null);
        }
        else
        {
            _closed.TrySetException(error);
        }
    }

    private static Task ReleasedError()
    {
        return StreamErrors.Faulted(new InvalidOperationException("The writer was released."));
    }
}
