/*
 * Replays bytes already read ahead from a stream, then passes reads through to that stream, so the
 * whole body can still be handed out as one forward-only, read-only stream. A single read never
 * mixes the two sources: a read served from the prefix stops at the prefix's end.
 */
namespace AngleSharp.Io.Http
{
    using System;
    using System.IO;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// A read-only stream giving bytes already read from a stream, then the rest of that stream,
    /// which it owns.
    /// </summary>
    internal sealed class PrefixedStream : Stream
    {
        private readonly Byte[] _prefix;
        private readonly Stream _rest;
        /// <summary>
        /// Counts the prefix bytes already handed out; once it reaches the prefix length, every
        /// read goes to _rest.
        /// </summary>
        private Int32 _position;

        public PrefixedStream(Byte[] prefix, Stream rest)
        {
            _prefix = prefix;
            _rest = rest;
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

        /// <summary>
        /// A read that starts inside the prefix returns at most the prefix's remaining bytes, even
        /// when count is larger. For example, a 3-byte prefix and count 10 returns 3, and the next
        /// call reads from _rest.
        /// </summary>
        public override Int32 Read(Byte[] buffer, Int32 offset, Int32 count) =>
            _position < _prefix.Length ? ReadPrefix(buffer, offset, count) : _rest.Read(buffer, offset, count);

        public override Task<Int32> ReadAsync(Byte[] buffer, Int32 offset, Int32 count, CancellationToken cancellationToken) =>
            _position < _prefix.Length ? Task.FromResult(ReadPrefix(buffer, offset, count)) : _rest.ReadAsync(buffer, offset, count, cancellationToken);

        public override void Flush()
        {
        }

        public override Int64 Seek(Int64 offset, SeekOrigin origin) => throw new NotSupportedException();

        public override void SetLength(Int64 value) => throw new NotSupportedException();

        public override void Write(Byte[] buffer, Int32 offset, Int32 count) => throw new NotSupportedException();

        /// <summary>
        /// Disposing this wrapper also disposes the wrapped stream, so callers must not keep using
        /// or disposing that stream themselves.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                _rest.Dispose();
            }

            base.Dispose(disposing);
        }

        private Int32 ReadPrefix(Byte[] buffer, Int32 offset, Int32 count)
        {
            // A count of 0 gives a length of 0 and leaves _position unchanged.
            var length = Math.Min(count, _prefix.Length - _position);
            Array.Copy(_prefix, _position, buffer, offset, length);
            _position += length;
            return length;
        }
    }
}
