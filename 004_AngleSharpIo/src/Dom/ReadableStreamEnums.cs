using System;
using System.Threading.Tasks;
using AngleSharp.Attributes;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the idea size of a queue before back-pressure is applied.
    /// </summary>
    public delegate double QueuingStrategySizeCallback(Object chunk);

    /// <summary>
    /// Defines the tasks which revolve around the underlying source.
    /// </summary>
    public delegate Task ReadableStreamSourceCallback(ReadableStreamDefaultController controller);

    /// <summary>
    /// Represents the state of a request.
    /// </summary>
    [DomName("XMLHttpRequest")]
    public enum RequesterState : UInt16
    {
        /// <summary>
        /// The request has not been opened.
        /// </summary>
        [DomName("UNSENT")]
        Unsent = 0,
        /// <summary>
        /// Open() has been called.
        /// </summary>
        [DomName("OPENED")]
        Opened = 1,
        /// <summary>
        /// Send() has been called, and headers and status are available.
        /// </summary>
        [DomName("HEADERS_RECEIVED")]
        HeadersReceived = 2,
        /// <summary>
        /// Downloading; responseText holds the partial data.
        /// </summary>
        [DomName("LOADING")]
        Loading = 3,
        /// <summary>
        /// The operation is complete.
        /// </summary>
        [DomName("DONE")]
        Done = 4
    }

    /// <summary>
    /// Represents the response type of a request. The types are capitalized.
    /// </summary>
    [DomLiterals]
    [DomName("XMLHttpRequestResponseType")]
    public enum XmlHttpRequestResponseType
    {
        /// <summary>
        /// Not defined (default).
        /// </summary>
        [DomName("")]
        None = 0,
        /// <summary>
        /// Binary data.
        /// </summary>
        [DomName("arraybuffer")]
        ArrayBuffer,
        /// <summary>
        /// Binary data.
        /// </summary>
        [DomName("blob")]
        Blob,
        /// <summary>
        /// The HTML document as a document.
        /// </summary>
        [DomName("document")]
        Document,
        /// <summary>
        /// The object was parsed from JSON.
        /// </summary>
        [DomName("json")]
        Json,
        /// <summary>
        /// Plain text.
        /// </summary>
        [DomName("text")]
        Text
    }

    /// <summary>
    /// Defines the optional cancel callback as function of the underlying source.
    /// </summary>
    public delegate Task StreamCancelCallback(Object reason);
}
