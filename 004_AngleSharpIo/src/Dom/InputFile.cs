using System;
using System.IO;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Represents a file read via AngleSharp.Io.
    /// </summary>
    public class InputFile : IFile
    {
        readonly string _fileName;
        /// <summary>
        /// This stream is owned by the file; Close and Dispose close it.
        /// </summary>
        readonly Stream _content;
        readonly String _type;
        readonly DateTime _modified;

        /// <summary>
        /// Creates a new InputFile instance.
        /// </summary>
        /// <param name="fileName">The name of the file.</param>
        /// <param name="type">The type of content to be used.</param>
        /// <param name="content">A readable stream.</param>
        /// <param name="modified">The last modification time.</param>
        public InputFile(String fileName, String type, Stream content, DateTime modified)
        {
            _fileName = fileName;
            _type = type;
            _content = content;
            _modified = modified;
        }

        /// <summary>
        /// Creates a new InputFile instance.
        /// </summary>
        /// <param name="fileName">The name of the file.</param>
        /// <param name="type">The type of content to be used.</param>
        /// <param name="content">A readable stream.</param>
        public InputFile(String fileName, String type, Stream content)
            : this(fileName, type, content, DateTime.Now)
        {
        }

        /// <summary>
        /// Creates a new InputFile instance.
        /// </summary>
        /// <param name="fileName">The name of the file.</param>
        /// <param name="type">The type of content to be used.</param>
        /// <param name="content">A readable stream.</param>
        public InputFile(String fileName, String type, Byte[] content)
            : this(fileName, type, new MemoryStream(content), DateTime.Now)
        {
        }

        /// <summary>
        /// Gets the associated body.
        /// </summary>
        public Stream Body => _content;

        /// <summary>
        /// Gets if the file has been closed.
        /// </summary>
        public Boolean IsClosed => !_content.CanRead;

        /// <summary>
        /// Gets the last access time.
        /// </summary>
        public DateTime LastModified => _modified;

        /// <summary>
        /// Gets the length in bytes.
        /// </summary>
        public Int32 Length => (Int32)_content.Length;

        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        public String Name => _fileName;

        /// <summary>
        /// Gets the type of content.
        /// </summary>
        public String Type => _type;

        /// <summary>
        /// Closes the file.
        /// </summary>
        public void Close() => _content.Close();

        void IDisposable.Dispose() => _content.Dispose();

        /// <summary>
        /// Creates a copy of the file with possibly modified properties.
        /// </summary>
        /// <param name="start">The start index.</param>
        /// <param name="end">The end index.</param>
        /// <param name="contentType">The new content type.</param>
        /// <returns>The sliced file.</returns>
        public IBlob Slice(int start = 0, int end = Int32.MaxValue, string? contentType = null)
        {
            // Reads from the given start regardless of the current position, so the stream must be
            // seekable.
            var resultStream = new MemoryStream();
            var size = (Int32)_content.Length;
            Int32 Clamp(Int32 position) => position < 0 ? Math.Max(size + position, 0) : Math.Min(position, size);
            _content.Position = Clamp(start);
            // Negative positions count from the end and the length is clamped. For example, with
            // 10 bytes, start 4 and end 100 give 6 bytes; a start beyond the end gives 0.
            var length = Math.Max(0, Clamp(end) - Clamp(start));
            var buffer = new Byte[length];
            var offset = 0;

            while (offset < length)
            {
                // Read may return fewer bytes than requested, so the loop continues until the
                // buffer is full or the stream ends.
                var read = _content.Read(buffer, offset, length - offset);

                if (read == 0)
                {
                    break;
                }

                offset += read;
            }

            resultStream.Write(buffer, 0, offset);
            resultStream.Position = 0L;
            // The position is reset to 0, not restored to where it was before the slice.
            _content.Position = 0L;
            // The slice keeps the name, takes a fresh modification time, owns its own stream, and
            // has the given type or none.
            return new InputFile(_fileName, contentType ?? String.Empty, resultStream);
        }
    }
}
