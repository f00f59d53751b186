/*
 * Collects every written chunk in a MemoryStream and decompresses nothing until the writable side
 * closes. Flush then rewinds the buffer, runs the whole input through a decompressor for the
 * chosen format and enqueues the result as one chunk. Readers therefore see no output before the
 * input ends.
 */
namespace AngleSharp.Io.Dom
{
    using AngleSharp.Attributes;
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.Threading.Tasks;

    /// <summary>
    /// Decompresses any bytes written to the writable side of the stream.
    /// </summary>
    [DomName("DecompressionStream")]
    [DomExposed("Window")]
    [DomExposed("Worker")]
    public sealed class DecompressionStream
    {
        #region Fields

        private readonly TransformStream _transform;
        /// <summary>
        /// Holds the raw compressed input, which grows with every chunk until Flush runs.
        /// </summary>
        private readonly MemoryStream _buffer;

        #endregion

        #region Construction

        /// <summary>
        /// Creates a decompression stream using the given format.
        /// </summary>
        /// <param name="format">The format, e.g. "gzip".</param>
        [DomConstructor]
        public DecompressionStream(String format)
        {
            // Validate the format eagerly to report unsupported names.
            CompressionFormats.CreateCompressor(format, Stream.Null).Dispose();

            _buffer = new MemoryStream();
            _transform = new TransformStream(new Transformer
            {
                Transform = (chunk, controller) =>
                {
                    var bytes = CompressionFormats.ToBytes(chunk);
                    _buffer.Write(bytes, 0, bytes.Length);
                    return Task.CompletedTask;
                },
                Flush = controller =>
                {
                    // Writing left Position at the end; without rewinding, the decompressor would
                    // read nothing.
                    _buffer.Position = 0;
                    // The decompressor is created with leaveOpen, so disposing it leaves _buffer
                    // for the explicit Dispose below.
                    using (var decompressor = CompressionFormats.CreateDecompressor(format, _buffer))
                    using (var output = new MemoryStream())
                    {
                        decompressor.CopyTo(output);

                        // If decompression yields no bytes, no empty chunk is enqueued.
                        if (output.Length > 0)
                            controller.Enqueue(new ArraySegment<Byte>(output.ToArray()));
                    }

                    _buffer.Dispose();
                    return Task.CompletedTask;
                }
            }, null, null);
        }

        #endregion

        #region Properties

        [DomName("readable")]
        public ReadableStream Readable => _transform.Readable;

        [DomName("writable")]
        public WritableStream Writable => _transform.Writable;

        #endregion
    }
}
