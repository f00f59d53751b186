/*
 * Runs a sink of start, write, close and abort callbacks behind the states Writable, Closing,
 * Closed and Errored, with at most one writer attached. Start, write and close run strictly one
 * after another on a task chain that begins with start. A running total of queued chunk sizes, set
 * against the high water mark, drives the ready task and the desired size. A failing size, write,
 * close or start callback moves the stream to Errored, as does ErrorInternal. Errored faults the
 * writer's closed task and any pending ready task.
 */
namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using System;
using System.Threading.Tasks;

[DomName("WritableStream"), DomExposed("Window"), DomExposed("Worker")]
public class WritableStream
{
    private readonly WritableStreamDefaultController _controller;
    private readonly WritableStreamWriteCallback? _write;
    private readonly WritableStreamCloseCallback? _close;
    private readonly StreamCancelCallback? _abort;
    private readonly QueuingStrategySizeCallback? _size;
    private readonly Double _highWaterMark;
    private readonly Object _sync = new();
    /// <summary>
    /// Null while there is room; a pending source exists only while the queued size is at or above
    /// the high water mark.
    /// </summary>
    private TaskCompletionSource<Object?>? _ready;
    private Task _chain;
    /// <summary>
    /// Sum of the sizes of chunks that were accepted and whose sink write has not finished.
    /// </summary>
    private Double _queueTotalSize;
    private StreamStates _state;
    private Object? _storedError;
    private WritableStreamDefaultWriter? _writer;

    internal WritableStream(
        WritableStreamStartCallback? start,
        WritableStreamWriteCallback? write,
        WritableStreamCloseCallback? close,
        StreamCancelCallback? abort,
        Double highWaterMark,
        QueuingStrategySizeCallback? size)
    {
        _write = write;
        _close = close;
        _abort = abort;
        _size = size;
        _highWaterMark = highWaterMark;
        _state = StreamStates.Writable;
        _controller = new WritableStreamDefaultController(this);
        _chain = Start(start);
    }

    [DomName("locked")]
    public Boolean Locked => _writer != null;

    private Exception StoredException => StreamErrors.ToException(_storedError);

    [DomName("getWriter")]
    public WritableStreamDefaultWriter GetWriter()
    {
        return new WritableStreamDefaultWriter(this);
    }

    [DomName("abort")]
    public Task Abort(Object? reason = null)
    {
        if (Locked)
        {
            return StreamErrors.Faulted(new InvalidOperationException("The stream is locked."));
        }

        return AbortInternal(reason);
    }

    [DomName("close")]
    public Task Close()
    {
        if (Locked)
        {
            return StreamErrors.Faulted(new InvalidOperationException("The stream is locked."));
        }

        return CloseInternal();
    }

    internal void AttachWriter(WritableStreamDefaultWriter writer)
    {
        lock (_sync)
        {
            if (_writer != null)
            {
                throw new InvalidOperationException("The stream is already locked.");
            }

            _writer = writer;

            // A writer attached after the stream has ended gets its closed task settled at once.
            if (_state == StreamStates.Closed)
            {
                writer.SettleClosed(null);
            }
            else if (_state == StreamStates.Errored)
            {
                writer.SettleClosed(StoredException);
            }
        }
    }

    internal void ReleaseWriter(WritableStreamDefaultWriter writer)
    {
        lock (_sync)
        {
            // A writer that is not the attached one is ignored; the released writer's closed task
            // is rejected.
            if (!ReferenceEquals(_writer, writer))
            {
                return;
            }

            _writer = null;
            writer.SettleClosed(new InvalidOperationException("The writer was released."));
        }
    }

    internal Task WriteChunk(Object? chunk)
    {
        Double size;

        // The size callback runs outside the lock. If it throws, the stream is errored and the
        // write is faulted without being queued.
        try
        {
            size = _size?.Invoke(chunk) ?? 1;
        }
        catch (Exception ex)
        {
            ErrorInternal(ex);
            return Task.FromException(ex);
        }

        lock (_sync)
        {
            if (_state == StreamStates.Errored)
            {
                return Task.FromException(StoredException);
            }

            if (_state != StreamStates.Writable)
            {
                return StreamErrors.Faulted(new InvalidOperationException("The stream is closing or closed."));
            }

            // The size is counted when the write is accepted, not when it runs. Example with a
            // high water mark of 1 and no size callback: the total goes to 1, the desired size to
            // 0, and ready stays pending until the sink write finishes and the finally block
            // brings the total back to 0.
            _queueTotalSize += size;
            UpdateReady();
        }

        return EnqueueOperation(async () =>
        {
            try
            {
                // State is checked when the operation finally runs, because the stream may have
                // errored while it waited in the chain, and again after the sink in case it
                // errored meanwhile.
                if (_state == StreamStates.Errored)
                {
                    throw StoredException;
                }

                if (_write != null)
                {
                    await (_write(chunk, _controller) ?? Task.CompletedTask).ConfigureAwait(false);
                }

                if (_state == StreamStates.Errored)
                {
                    throw StoredException;
                }
            }
            catch (Exception ex)
            {
                ErrorInternal(StreamErrors.ToReason(ex));
                throw;
            }
            finally
            {
                lock (_sync)
                {
                    _queueTotalSize -= size;
                    UpdateReady();
                }
            }
        });
    }

    internal Task CloseInternal()
    {
        lock (_sync)
        {
            if (_state == StreamStates.Errored)
            {
                return Task.FromException(StoredException);
            }

            if (_state != StreamStates.Writable)
            {
                return StreamErrors.Faulted(new InvalidOperationException("The stream is closing or closed."));
            }

            // Closing is set at once so later writes are refused, while the close callback itself
            // waits behind writes already queued.
            _state = StreamStates.Closing;
        }

        return EnqueueOperation(async () =>
        {
            try
            {
                if (_state == StreamStates.Errored)
                {
                    throw StoredException;
                }

                if (_close != null)
                {
                    await (_close() ?? Task.CompletedTask).ConfigureAwait(false);
                }

                lock (_sync)
                {
                    _state = StreamStates.Closed;
                    _writer?.SettleClosed(null);
                }
            }
            catch (Exception ex)
            {
                ErrorInternal(StreamErrors.ToReason(ex));
                throw;
            }
        });
    }

    internal Task AbortInternal(Object? reason)
    {
        lock (_sync)
        {
            // Aborting a closed or errored stream does nothing. A Writable or Closing stream is
            // errored before the abort callback runs, so queued operations see Errored and throw
            // when their turn comes.
            if (_state == StreamStates.Closed || _state == StreamStates.Errored)
            {
                return Task.CompletedTask;
            }
        }

        ErrorInternal(reason);

        var abort = _abort;

        if (abort == null)
        {
            return Task.CompletedTask;
        }

        try
        {
            return abort(reason) ?? Task.CompletedTask;
        }
        catch (Exception ex)
        {
            return Task.FromException(ex);
        }
    }

    internal void ErrorInternal(Object? reason)
    {
        lock (_sync)
        {
            if (_state == StreamStates.Closed || _state == StreamStates.Errored)
            {
                return;
            }

            _state = StreamStates.Errored;
            _storedError = reason;

            var error = StoredException;
            _writer?.SettleClosed(error);

            var ready = _ready;
            _ready = null;
            ready?.TrySetException(error);
        }
    }

    internal Double? GetDesiredSize()
    {
        lock (_sync)
        {
            // Example: a high water mark of 1 with a total of 3 gives -2; Closing and Closed
            // report 0, and Errored reports null.
            return _state switch
            {
                StreamStates.Errored => null,
                StreamStates.Closing or StreamStates.Closed => 0,
                _ => _highWaterMark - _queueTotalSize,
            };
        }
    }

    internal Task GetReady()
    {
        lock (_sync)
        {
            if (_state == StreamStates.Errored)
            {
                return Task.FromException(StoredException);
            }

            return _ready?.Task ?? Task.CompletedTask;
        }
    }

    private async Task Start(WritableStreamStartCallback? start)
    {
        if (start != null)
        {
            try
            {
                await (start(_controller) ?? Task.CompletedTask).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                ErrorInternal(StreamErrors.ToReason(ex));
            }
        }
    }

    private void UpdateReady()
    {
        // Called under _sync. When there is room, any pending ready is resolved and dropped;
        // otherwise one is created if none exists, so repeated calls keep the same task.
        if (_highWaterMark - _queueTotalSize > 0)
        {
            var ready = _ready;
            _ready = null;
            ready?.TrySetResult(null);
        }
        else
        {
            _ready ??= new TaskCompletionSource<Object?>(TaskCreationOptions.RunContinuationsAsynchronously);
        }
    }

    private Task EnqueueOperation(Func<Task> operation)
    {
        lock (_sync)
        {
            // The caller gets the task carrying this operation's own outcome, while the chain
            // keeps the Quietly-wrapped one for the next operation to wait on.
            var pending = RunAfter(_chain, operation);
            _chain = ReadableStream.Quietly(pending);
            return pending;
        }
    }

    private static async Task RunAfter(Task previous, Func<Task> operation)
    {
        await ReadableStream.Quietly(previous).ConfigureAwait(false);
        await operation().ConfigureAwait(false);
    }

    private enum StreamStates : byte
    {
        Writable,
        Closing,
        Closed,
        Errored
    }
}
