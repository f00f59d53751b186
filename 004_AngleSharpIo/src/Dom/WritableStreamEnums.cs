using System;
using System.Threading.Tasks;
using AngleSharp.Attributes;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the promise to close the stream.
    /// </summary>
    public delegate Task WritableStreamCloseCallback();

    /// <summary>
    /// Defines the task which relates to the startup of the stream.
    /// </summary>
    public delegate Task WritableStreamStartCallback(WritableStreamDefaultController controller);

    /// <summary>
    /// Defines the task to write the given data.
    /// </summary>
    public delegate Task WritableStreamWriteCallback(Object chunk, WritableStreamDefaultController controller);

    /// <summary>
    /// Describes the possible commands to the underyling file for a stream.
    /// </summary>
    [DomName("WriteCommandType")]
    [DomLiterals]
    public enum WriteCommandType
    {
        /// <summary>
        /// Writes the data to the file at the current position.
        /// </summary>
        [DomName("write")]
        Write,

        /// <summary>
        /// Changes the position of the current file pointer.
        /// </summary>
        [DomName("seek")]
        Seek,

        /// <summary>
        /// Chops the underlying file at the given position.
        /// </summary>
        [DomName("truncate")]
        Truncate,
    }
}
