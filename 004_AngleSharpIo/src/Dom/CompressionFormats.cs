/*
 * Maps a format name to a .NET compression or decompression stream. It also supplies two helpers
 * that the transform streams share: ToBytes turns each written chunk into a byte array, and Drain
 * hands the bytes collected in a MemoryStream to the readable side and then empties that stream.
 */
namespace AngleSharp.Io.Dom
{
    using System;
    using System.IO;
    using System.IO.Compression;

    /// <summary>
    /// Provides the supported compression formats.
    /// </summary>
    internal static class CompressionFormats
    {
        /// <summary>
        /// Any other name, including one in different casing such as "GZIP", falls to the default
        /// case and throws.
        /// </summary>
        public static Stream CreateCompressor(String format, Stream target)
        {
            switch (format)
            {
                case "gzip":
                    // The final true leaves target open when the compressor is disposed, so
                    // callers can still read the trailer it writes there.
                    return new GZipStream(target, CompressionLevel.Optimal, true);
                case "deflate-raw":
                    return new DeflateStream(target, CompressionLevel.Optimal, true);
                case "deflate":
                    return new ZLibStream(target, CompressionLevel.Optimal, true);
                default:
                    throw new NotSupportedException("The format '" + format + "' is not supported.");
            }
        }

        public static Stream CreateDecompressor(String format, Stream source)
        {
            switch (format)
            {
                case "gzip":
                    return new GZipStream(source, CompressionMode.Decompress, true);
                case "deflate-raw":
                    return new DeflateStream(source, CompressionMode.Decompress, true);
                case "deflate":
                    return new ZLibStream(source, CompressionMode.Decompress, true);
                default:
                    throw new NotSupportedException("The format '" + format + "' is not supported.");
            }
        }

        public static void Drain(MemoryStream buffer, TransformStreamDefaultController controller)
        {
            if (buffer.Length > 0)
            {
                // ToArray copies the whole buffer whatever its Position is, so the enqueued
                // segment does not share memory with buffer.
                controller.Enqueue(new ArraySegment<Byte>(buffer.ToArray()));
                // Setting the length to zero stops later drains from enqueuing the same bytes
                // again.
                buffer.SetLength(0);
            }
        }

        public static Byte[] ToBytes(Object chunk)
        {
            if (chunk is Byte[] bytes)
                return bytes;

            if (chunk is ArraySegment<Byte> segment)
            {
                var result = new Byte[segment.Count];
                // Only the segment's window is copied: for example, Offset 4 and Count 3 give a
                // three-byte array.
                Array.Copy(segment.Array, segment.Offset, result, 0, segment.Count);
                return result;
            }

            throw new InvalidOperationException("The chunk is not binary data.");
        }
    }
}
