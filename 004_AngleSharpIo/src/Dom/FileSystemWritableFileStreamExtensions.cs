using AngleSharp.Attributes;
using System.Threading.Tasks;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Provides DOM convenience writes for file system writable streams.
    /// </summary>
    [DomExposed("FileSystemWritableFileStream")]
    public static class FileSystemWritableFileStreamExtensions
    {
        /// <summary>
        /// Writes string content at the current stream position.
        /// </summary>
        [DomName("write")]
        public static Task Write(this FileSystemWritableFileStream stream, System.String data)
        {
            // Each typed overload forwards to the object-typed Write, which performs the
            // permission check and the type validation.
            return stream.Write(data);
        }

        /// <summary>
        /// Writes blob content at the current stream position.
        /// </summary>
        [DomName("write")]
        public static Task Write(this FileSystemWritableFileStream stream, IBlob data)
        {
            return stream.Write(data);
        }

        /// <summary>
        /// Writes binary content at the current stream position.
        /// </summary>
        [DomName("write")]
        public static Task Write(this FileSystemWritableFileStream stream, System.Byte[] data)
        {
            return stream.Write(data);
        }

        /// <summary>
        /// Performs a file system stream command.
        /// </summary>
        [DomName("write")]
        public static Task Write(this FileSystemWritableFileStream stream, WriteParams command)
        {
            // Commands run under the same lock as data writes, so a seek or truncate cannot
            // interleave with a chunk being copied.
            return stream.Write(command);
        }
    }
}
