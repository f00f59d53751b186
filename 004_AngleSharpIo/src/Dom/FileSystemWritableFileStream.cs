/*
 * Collects writes to a file in an in-memory buffer and copies the buffer to the file handle's
 * entry only on Close, while Abort discards it. Write is the single entry point: Seek and Truncate
 * wrap their arguments in a WriteParams command, and Write either runs that command through Run or
 * serializes plain data into the buffer at its current position. A lock on _sync guards the buffer
 * and the _isDone flag. Once Close or Abort sets that flag, every later Write or Close throws.
 */
using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;
using System.IO;
using System.Threading.Tasks;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Represents a buffered writable stream for a file system file.
    /// </summary>
    [DomName("FileSystemWritableFileStream")]
    public sealed class FileSystemWritableFileStream
    {
        private readonly FileSystemFileHandle _handle;
        private readonly MemoryStream _buffer;
        private readonly Object _sync;
        /// <summary>
        /// Set once by Close or Abort and never cleared.
        /// </summary>
        private Boolean _isDone;

        internal FileSystemWritableFileStream(FileSystemFileHandle handle, MemoryStream buffer)
        {
            _handle = handle;
            _buffer = buffer;
            _sync = new Object();
        }

        /// <summary>
        /// Writes or performs the given stream command.
        /// </summary>
        /// <param name="data">The data or command to execute.</param>
        public async Task Write(Object data)
        {
            // Checked before the permission await so a finished stream fails fast. It is checked
            // again inside the lock because Close or Abort may run while the await is pending.
            EnsureOpen();
            await _handle.EnsureAccessAsync(FileSystemPermissionMode.ReadWrite).ConfigureAwait(false);

            lock (_sync)
            {
                EnsureOpen();

                if (data is WriteParams command)
                {
                    Run(command);
                    return;
                }

                // Plain data is written at the current buffer position, overwriting existing bytes
                // and advancing the position.
                WriteChunk(data);
            }
        }

        /// <summary>
        /// Moves the stream position without closing the stream.
        /// </summary>
        /// <param name="position">The byte position to seek.</param>
        [DomName("seek")]
        public Task Seek(Double position)
        {
            return Write(new WriteParams
            {
                Type = WriteCommandType.Seek,
                Position = position,
            });
        }

        /// <summary>
        /// Truncates the buffered stream without closing it.
        /// </summary>
        /// <param name="size">The new stream size in bytes.</param>
        [DomName("truncate")]
        public Task Truncate(Double size)
        {
            return Write(new WriteParams
            {
                Type = WriteCommandType.Truncate,
                Size = size,
            });
        }

        /// <summary>
        /// Commits the stream contents to the file.
        /// </summary>
        [DomName("close")]
        public async Task Close()
        {
            lock (_sync)
            {
                EnsureOpen();
                // The flag is set before the commit so writes arriving during it are rejected. If
                // the permission check or the platform write fails, the stream stays closed and
                // the using block still disposes the buffer.
                _isDone = true;
            }

            using (_buffer)
            {
                await _handle.EnsureAccessAsync(FileSystemPermissionMode.ReadWrite).ConfigureAwait(false);
                // Rewinds so the platform reads the whole buffer, not just what follows the last
                // write position.
                _buffer.Position = 0L;
                await _handle.Platform.WriteFileAsync(_handle.Entry, _buffer).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Aborts the stream without committing its contents.
        /// </summary>
        /// <param name="reason">An optional cancellation reason.</param>
        [DomName("abort")]
        public Task Abort(Object? reason = null)
        {
            lock (_sync)
            {
                // Aborting twice, or after Close, does nothing instead of throwing.
                if (!_isDone)
                {
                    _isDone = true;
                    _buffer.Dispose();
                }
            }

            return Task.CompletedTask;
        }

        private void Run(WriteParams command)
        {
            switch (command.Type)
            {
                case WriteCommandType.Write:
                    if (command.Position is Double position)
                    {
                        _buffer.Position = ToBufferSize(position);
                    }

                    WriteChunk(command.Data);
                    break;
                case WriteCommandType.Seek:
                    if (command.Position is not Double seekPosition)
                    {
                        throw new ArgumentException("Seeking requires a position.");
                    }

                    _buffer.Position = ToBufferSize(seekPosition);
                    break;
                case WriteCommandType.Truncate:
                    var oldPosition = _buffer.Position;
                    if (command.Size is not Double size)
                    {
                        throw new ArgumentException("Truncating requires a size.");
                    }

                    var newLength = ToBufferSize(size);
                    _buffer.SetLength(newLength);
                    // Keeps the position inside the new length; for example, position 10 with a
                    // truncate to 4 leaves the position at 4.
                    _buffer.Position = Math.Min(oldPosition, newLength);
                    break;
            }
        }

        private void WriteChunk(Object? data)
        {
            // Null fails every test and is rejected; IConvertible lets numbers and other primitive
            // values through to serialization.
            if (data is not String && data is not Byte[] && data is not ArraySegment<Byte> && data is not IBlob && data is not Stream && data is not IConvertible)
            {
                throw new ArgumentException("Writing requires a string, bytes, or a blob.");
            }

            RequestBody.Serialize(data).Content.CopyTo(_buffer);
        }

        private void EnsureOpen()
        {
            if (_isDone)
            {
                throw new InvalidOperationException("The stream has been closed.");
            }
        }

        private static Int64 ToBufferSize(Double value)
        {
            // Negative or NaN values are rejected, values above Int32.MaxValue raise a quota
            // error, and fractions are truncated, so 3.7 becomes 3.
            if (Double.IsNaN(value) || value < 0)
            {
                throw new ArgumentException("The value must not be negative.");
            }

            if (value > Int32.MaxValue)
            {
                throw new DomException(DomError.QuotaExceeded);
            }

            return (Int64)value;
        }
    }
}
