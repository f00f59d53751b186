namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

/// <summary>
/// Source-backed stream of chunks: a queue measured against a high-water mark, a pull callback
/// called while the queue wants more or a read waits, and at most one reader.
/// </summary>
[DomName("ReadableStream"), DomExposed("Window"), DomExposed("Worker")]
public class ReadableStream
{
    private readonly ReadableStreamDefaultController _controller;
    private readonly ReadableStreamSourceCallback? _pull;
    private readonly StreamCancelCallback? _cancel;
    private readonly QueuingStrategySizeCallback? _size;
    private readonly Double _highWaterMark;
    private readonly Object _sync = new();
    private readonly Queue<(Object? Chunk, Double Size)> _queue = new();
    private readonly Queue<TaskCompletionSource<ReadableStreamReadResult>> _reads = new();
    private Double _queueTotalSize;
    private StreamStates _state;
    private Object? _storedError;
    private Boolean _started;
    private Boolean _closeRequested;
    private Boolean _pulling;
    private Boolean _pullAgain;
    private Boolean _disturbed;
    private Action? _onDisturbed;
    private ReadableStreamDefaultReader? _reader;

    /// <summary>
    /// Creates a stream over the given source callbacks; start runs at once, pull only after it.
    /// </summary>
    public ReadableStream(
        ReadableStreamSourceCallback? start = null,
        ReadableStreamSourceCallback? pull = null,
        StreamCancelCallback? cancel = null,
        Double highWaterMark = 1,
        QueuingStrategySizeCallback? size = null)
    {
        _pull = pull;
        _cancel = cancel;
        _size = size;
        _highWaterMark = highWaterMark;
        _controller = new ReadableStreamDefaultController(this);
        _ = Start(start);
    }

    [DomName("locked")]
    public Boolean Locked => _reader != null;

    /// <summary>
    /// Creates a stream of byte segments read from the given stream, which is disposed at its end
    /// or on cancel. Nothing is read before a reader asks.
    /// </summary>
    public static ReadableStream FromStream(Stream stream)
    {
        var buffer = new Byte[16384];
        return new ReadableStream(null, async controller =>
        {
            var read = await stream.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false);

            if (read == 0)
            {
                stream.Dispose();
                controller.Close();
            }
            else
            {
                controller.Enqueue(new ArraySegment<Byte>(buffer.AsSpan(0, read).ToArray()));
            }
        }, _ =>
        {
            stream.Dispose();
            return Task.CompletedTask;
        }, 0);
    }

    /// <summary>
    /// Gives a task that completes when the given one does, without ever faulting; the given
    /// one's error counts as observed.
    /// </summary>
    public static Task Quietly(Task task) =>
        task.ContinueWith(t => _ = t.Exception, TaskContinuationOptions.ExecuteSynchronously);

    [DomName("getReader")]
    public ReadableStreamDefaultReader GetReader() => new(this);

    [DomName("cancel")]
    public Task Cancel(Object? reason = null)
    {
        if (Locked)
        {
            return StreamErrors.Faulted(new InvalidOperationException("The stream is locked."));
        }

        return CancelInternal(reason);
    }

    /// <summary>
    /// Calls the callback once the stream is first read or cancelled.
    /// </summary>
    internal void OnDisturbed(Action callback)
    {
        lock (_sync)
        {
            if (!_disturbed)
            {
                _onDisturbed += callback;
                return;
            }
        }

        callback();
    }

    /// <summary>
    /// Null once errored, 0 once closed, else the high-water mark less the queued size.
    /// </summary>
    internal Double? GetDesiredSize()
    {
        lock (_sync)
        {
            return _state switch
            {
                StreamStates.Errored => null,
                StreamStates.Closed => 0,
                _ => _highWaterMark - _queueTotalSize,
            };
        }
    }

    /// <summary>
    /// A waiting read takes the chunk at once; otherwise it is queued with its measured size.
    /// </summary>
    internal void EnqueueInternal(Object? chunk)
    {
        TaskCompletionSource<ReadableStreamReadResult>? read = null;

        lock (_sync)
        {
            if (_closeRequested || _state != StreamStates.Readable)
            {
                throw new InvalidOperationException("The stream is closing or closed.");
            }

            if (_reads.Count > 0)
            {
                read = _reads.Dequeue();
            }
        }

        if (read != null)
        {
            read.TrySetResult(new ReadableStreamReadResult(chunk, false));
        }
        else
        {
            Double size;

            try
            {
                size = _size?.Invoke(chunk!) ?? 1;
            }
            catch (Exception ex)
            {
                ErrorInternal(StreamErrors.ToReason(ex));
                throw;
            }

            lock (_sync)
            {
                _queue.Enqueue((chunk, size));
                _queueTotalSize += size;
            }
        }

        CallPullIfNeeded();
    }

    /// <summary>
    /// Queued chunks are still read before the end.
    /// </summary>
    internal void CloseInternal()
    {
        lock (_sync)
        {
            if (_closeRequested || _state != StreamStates.Readable)
            {
                return;
            }

            _closeRequested = true;

            if (_queue.Count == 0)
            {
                Finish();
            }
        }
    }

    /// <summary>
    /// Only the first error counts; queued chunks are dropped and waiting reads fail.
    /// </summary>
    internal void ErrorInternal(Object? reason)
    {
        lock (_sync)
        {
            if (_state != StreamStates.Readable)
            {
                return;
            }

            _state = StreamStates.Errored;
            _storedError = reason;
            _queue.Clear();
            _queueTotalSize = 0;
            var error = StreamErrors.ToException(reason);

            while (_reads.Count > 0)
            {
                _reads.Dequeue().TrySetException(error);
            }

            _reader?.SettleClosed(error);
        }
    }

    internal void AttachReader(ReadableStreamDefaultReader reader)
    {
        lock (_sync)
        {
            if (_reader != null)
            {
                throw new InvalidOperationException("The stream is already locked.");
            }

            _reader = reader;

            if (_state == StreamStates.Closed)
            {
                reader.SettleClosed(null);
            }
            else if (_state == StreamStates.Errored)
            {
                reader.SettleClosed(StreamErrors.ToException(_storedError));
            }
        }
    }

    /// <summary>
    /// Reads still waiting fail, and the released reader's closed task faults.
    /// </summary>
    internal void ReleaseReader(ReadableStreamDefaultReader reader)
    {
        lock (_sync)
        {
            if (!ReferenceEquals(_reader, reader))
            {
                return;
            }

            _reader = null;
            var error = new InvalidOperationException("The reader was released.");

            while (_reads.Count > 0)
            {
                _reads.Dequeue().TrySetException(error);
            }

            reader.SettleClosed(error);
        }
    }

    internal Task<ReadableStreamReadResult> Read()
    {
        Task<ReadableStreamReadResult> result;
        Disturb();

        lock (_sync)
        {
            if (_queue.Count > 0)
            {
                var (chunk, size) = _queue.Dequeue();
                _queueTotalSize -= size;

                if (_closeRequested && _queue.Count == 0)
                {
                    Finish();
                }

                result = Task.FromResult(new ReadableStreamReadResult(chunk, false));
            }
            else if (_state == StreamStates.Closed)
            {
                return Task.FromResult(new ReadableStreamReadResult(null, true));
            }
            else if (_state == StreamStates.Errored)
            {
                return Task.FromException<ReadableStreamReadResult>(StreamErrors.ToException(_storedError));
            }
            else
            {
                var read = new TaskCompletionSource<ReadableStreamReadResult>(TaskCreationOptions.RunContinuationsAsynchronously);
                _reads.Enqueue(read);
                result = read.Task;
            }
        }

        CallPullIfNeeded();
        return result;
    }

    /// <summary>
    /// Closes the stream, drops its queue and calls the source's cancel with the reason.
    /// </summary>
    internal Task CancelInternal(Object? reason)
    {
        Disturb();

        lock (_sync)
        {
            if (_state == StreamStates.Closed)
            {
                return Task.CompletedTask;
            }

            if (_state == StreamStates.Errored)
            {
                return Task.FromException(StreamErrors.ToException(_storedError));
            }

            _queue.Clear();
            _queueTotalSize = 0;
            Finish();
        }

        try
        {
            return _cancel?.Invoke(reason!) ?? Task.CompletedTask;
        }
        catch (Exception ex)
        {
            return Task.FromException(ex);
        }
    }

    private async Task Start(ReadableStreamSourceCallback? start)
    {
        try
        {
            if (start != null)
            {
                await (start(_controller) ?? Task.CompletedTask).ConfigureAwait(false);
            }

            lock (_sync)
            {
                _started = true;
            }

            CallPullIfNeeded();
        }
        catch (Exception ex)
        {
            ErrorInternal(StreamErrors.ToReason(ex));
        }
    }

    /// <summary>
    /// Pulls while a read waits or the queue is below its high-water mark, one pull at a time;
    /// a request during a pull is kept for when it ends.
    /// </summary>
    private async void CallPullIfNeeded()
    {
        lock (_sync)
        {
            var wanted = _pull != null && _started && !_closeRequested && _state == StreamStates.Readable &&
                (_reads.Count > 0 || _highWaterMark - _queueTotalSize > 0);

            if (!wanted)
            {
                return;
            }

            if (_pulling)
            {
                _pullAgain = true;
                return;
            }

            _pulling = true;
        }

        try
        {
            await (_pull!(_controller) ?? Task.CompletedTask).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            ErrorInternal(StreamErrors.ToReason(ex));
        }

        lock (_sync)
        {
            _pulling = false;

            if (!_pullAgain)
            {
                return;
            }

            _pullAgain = false;
        }

        CallPullIfNeeded();
    }

    /// <summary>
    /// Must be called under _sync: waiting reads end as done.
    /// </summary>
    private void Finish()
    {
        _state = StreamStates.Closed;

        while (_reads.Count > 0)
        {
            _reads.Dequeue().TrySetResult(new ReadableStreamReadResult(null, true));
        }

        _reader?.SettleClosed(null);
    }

    private void Disturb()
    {
        Action? callback;

        lock (_sync)
        {
            _disturbed = true;
            callback = _onDisturbed;
            _onDisturbed = null;
        }

        callback?.Invoke();
    }

    private enum StreamStates : byte
    {
        Readable,
        Closed,
        Errored
    }
}

/// <summary>
/// Controller handed to the source callbacks; every call acts on the owning stream.
/// </summary>
[DomName("ReadableStreamDefaultController"), DomExposed("Window"), DomExposed("Worker")]
public sealed class ReadableStreamDefaultController
{
    private readonly ReadableStream _stream;

    internal ReadableStreamDefaultController(ReadableStream stream)
    {
        _stream = stream;
    }

    [DomName("desiredSize")]
    public Double? DesiredSize => _stream.GetDesiredSize();

    [DomName("enqueue")]
    public void Enqueue(Object? chunk = null) => _stream.EnqueueInternal(chunk);

    [DomName("close")]
    public void Close() => _stream.CloseInternal();

    [DomName("error")]
    public void Error(Object? reason = null) => _stream.ErrorInternal(reason);
}

/// <summary>
/// Lock on a ReadableStream that reads its chunks in order.
/// </summary>
[DomName("ReadableStreamDefaultReader"), DomExposed("Window"), DomExposed("Worker")]
public sealed class ReadableStreamDefaultReader
{
    private readonly TaskCompletionSource<Object?> _closed =
        new(TaskCreationOptions.RunContinuationsAsynchronously);

    private ReadableStream? _stream;

    [DomConstructor]
    public ReadableStreamDefaultReader(ReadableStream stream)
    {
        _stream = stream ?? throw new ArgumentNullException(nameof(stream));
        stream.AttachReader(this);
    }

    [DomName("closed")]
    public Task Closed => _closed.Task;

    /// <summary>
    /// Gives the next chunk, or done once the stream has closed.
    /// </summary>
    [DomName("read")]
    public Task<ReadableStreamReadResult> Read() =>
        _stream?.Read() ?? Task.FromException<ReadableStreamReadResult>(new InvalidOperationException("The reader was released."));

    [DomName("cancel")]
    public Task Cancel(Object? reason = null) =>
        _stream?.CancelInternal(reason) ?? StreamErrors.Faulted(new InvalidOperationException("The reader was released."));

    [DomName("releaseLock")]
    public void ReleaseLock()
    {
        var stream = _stream;
        _stream = null;
        stream?.ReleaseReader(this);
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
}

/// <summary>
/// The outcome of a read: a chunk, or done at the end of the stream.
/// </summary>
[DomName("ReadableStreamReadResult")]
public sealed class ReadableStreamReadResult
{
    internal ReadableStreamReadResult(Object? value, Boolean done)
    {
        Value = value;
        Done = done;
    }

    [DomName("value")]
    public Object? Value { get; }

    [DomName("done")]
    public Boolean Done { get; }
}

/// <summary>
/// Read-only stream over the byte chunks (byte arrays or segments) of a ReadableStream, which it
/// locks until disposed.
/// </summary>
internal sealed class ReadableStreamContentStream : Stream
{
    private readonly ReadableStreamDefaultReader _reader;
    private ArraySegment<Byte> _rest;
    private Boolean _done;

    public ReadableStreamContentStream(ReadableStream stream)
    {
        _reader = stream.GetReader();
    }

    public override Boolean CanRead => true;

    public override Boolean CanSeek => false;

    public override Boolean CanWrite => false;

    public override Int64 Length => throw new NotSupportedException();

    public override Int64 Position
    {
        get => throw new NotSupportedException();
        set => throw new NotSupportedException();
    }

    public override Int32 Read(Byte[] buffer, Int32 offset, Int32 count) =>
        ReadAsync(buffer.AsMemory(offset, count)).AsTask().GetAwaiter().GetResult();

    public override Task<Int32> ReadAsync(Byte[] buffer, Int32 offset, Int32 count, System.Threading.CancellationToken cancellationToken) =>
        ReadAsync(buffer.AsMemory(offset, count), cancellationToken).AsTask();

    public override async ValueTask<Int32> ReadAsync(Memory<Byte> buffer, System.Threading.CancellationToken cancellationToken = default)
    {
        while (_rest.Count == 0 && !_done)
        {
            var result = await _reader.Read().ConfigureAwait(false);
            _done = result.Done;
            _rest = result.Value switch
            {
                null => ArraySegment<Byte>.Empty,
                Byte[] bytes => new ArraySegment<Byte>(bytes),
                ArraySegment<Byte> segment => segment,
                _ => throw new InvalidOperationException("The chunk is not binary data."),
            };
        }

        var count = Math.Min(buffer.Length, _rest.Count);
        _rest.AsSpan(0, count).CopyTo(buffer.Span);
        _rest = _rest.Slice(count);
        return count;
    }

    public override void Flush()
    {
    }

    public override Int64 Seek(Int64 offset, SeekOrigin origin) => throw new NotSupportedException();

    public override void SetLength(Int64 value) => throw new NotSupportedException();

    public override void Write(Byte[] buffer, Int32 offset, Int32 count) => throw new NotSupportedException();

    protected override void Dispose(Boolean disposing)
    {
        _reader.ReleaseLock();
        base.Dispose(disposing);
    }
}

/// <summary>
/// Converts between stream error reasons and exceptions: a reason that is no exception travels in
/// the exception's data under the key AbortSignal uses for it.
/// </summary>
internal static class StreamErrors
{
    private const String ScriptValueKey = "AngleSharp.ScriptValue";

    public static Exception ToException(Object? reason) =>
        reason as Exception ?? new InvalidOperationException("The stream was errored: " + reason)
        {
            Data = { [ScriptValueKey] = reason }
        };

    public static Object? ToReason(Exception ex) =>
        ex.Data.Contains(ScriptValueKey) ? ex.Data[ScriptValueKey] : ex;

    public static Task Faulted(Exception ex) => Task.FromException(ex);
}
