namespace AngleSharp.Io
{
    using AngleSharp.Dom;
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// The data of a request that a requester sends.
    /// </summary>
    public class Request
    {
        /// <summary>
        /// Gets or sets the method, GET by default.
        /// </summary>
        public HttpMethod Method { get; set; }

        /// <summary>
        /// Gets or sets the address of the resource.
        /// </summary>
        public Url Address { get; set; } = null!;

        /// <summary>
        /// Gets or sets the headers; names are compared case-insensitively.
        /// </summary>
        public Dictionary<String, String> Headers { get; set; } = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Gets or sets the body, if any.
        /// </summary>
        public Stream? Content { get; set; }
    }
}
