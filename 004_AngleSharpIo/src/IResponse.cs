namespace AngleSharp.Io
{
    using AngleSharp.Dom;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;

    /// <summary>
    /// The response to a request; disposing it disposes its content.
    /// </summary>
    public interface IResponse : IDisposable
    {
        /// <summary>
        /// Gets the status code; 0 stands for a failed fetch.
        /// </summary>
        HttpStatusCode StatusCode { get; }

        /// <summary>
        /// Gets the address of the response.
        /// </summary>
        Url Address { get; }

        /// <summary>
        /// Gets the headers.
        /// </summary>
        IDictionary<String, String> Headers { get; }

        /// <summary>
        /// Gets the body.
        /// </summary>
        Stream Content { get; }
    }
}
