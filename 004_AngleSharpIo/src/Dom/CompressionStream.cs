/*
 * Wraps a TransformStream whose transformer feeds each written chunk through a compressor that
 * writes into a private MemoryStream, then drains that buffer to the readable side. Compressed
 * output therefore appears chunk by chunk. The format's closing bytes appear only when the
 * writable side closes and Flush disposes the compressor.
 */
namespace AngleSharp.Io.Dom
{
    using AngleSharp.Attributes;
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.Threading.Tasks;

    /// <summary>
    /// Compresses any bytes written to the writable side of the stream.
    /// </summary>
    [DomName("CompressionStream")]
    [DomExposed("Window")]
    [DomExposed("Worker")]
    public sealed class CompressionStream
    {
        #region Fields

        private readonly TransformStream _transform;
        private readonly MemoryStream _buffer;
        private readonly Stream _compressor;

        #endregion

        #region Construction

        /// <summary>
        /// Creates a compression stream using the given format.
        /// </summary>
        /// <param name="format">The format, e.g. "gzip".</param>
        [DomConstructor]
        public CompressionStream(String format)
        {
            _buffer = new MemoryStream();
            // An unsupported format throws here, so the constructor fails before any
            // TransformStream exists.
            _compressor = CompressionFormats.CreateCompressor(format, _buffer);
            _transform = new TransformStream(new Transformer
            {
                Transform = (chunk, controller) =>
                {
                    var bytes = CompressionFormats.ToBytes(chunk);
                    _compressor.Write(bytes, 0, bytes.Length);
                    // Flushing pushes the data the compressor still holds into _buffer, so this
                    // chunk's output can be drained now instead of only at the end.
                    _compressor.Flush();
                    CompressionFormats.Drain(_buffer, controller);
                    return Task.CompletedTask;
                },
                Flush = controller =>
                {
                    // Disposing the compressor writes its final block and any trailer. _buffer
                    // stays open because the compressor was created with leaveOpen, so Drain can
                    // still read it.
                    _compressor.Dispose();
                    CompressionFormats.Drain(_buffer, controller);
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
