namespace AngleSharp.Io.Http
{
    using System;
    using System.Collections.Generic;
    using System.Net;

    /// <summary>
    /// A stored response.
    /// </summary>
    public sealed class HttpCacheEntry
    {
        /// <summary>
        /// Both header dictionaries ignore key casing, and the body starts empty rather than null.
        /// </summary>
        public HttpCacheEntry()
        {
            // RequestHeaders holds only the Vary-named headers the request actually sent, so an
            // absent header stays absent and matches requests that also omit it.
            RequestHeaders = new Dictionary<String, String>(StringComparer.OrdinalIgnoreCase);
            ResponseHeaders = new Dictionary<String, String>(StringComparer.OrdinalIgnoreCase);
            Body = Array.Empty<Byte>();
        }

        /// <summary>
        /// The resource this response belongs to.
        /// </summary>
        public String Address { get; set; }

        /// <summary>
        /// The status of the stored response.
        /// </summary>
        public HttpStatusCode StatusCode { get; set; }

        /// <summary>
        /// The original request headers, needed to decide Vary matches.
        /// </summary>
        public IDictionary<String, String> RequestHeaders { get; }

        /// <summary>
        /// The headers of the stored response.
        /// </summary>
        public IDictionary<String, String> ResponseHeaders { get; }

        /// <summary>
        /// When the request was issued.
        /// </summary>
        public DateTimeOffset RequestTime { get; set; }

        /// <summary>
        /// When the response was received.
        /// </summary>
        public DateTimeOffset ResponseTime { get; set; }

        /// <summary>
        /// The complete body of the response.
        /// </summary>
        public Byte[] Body { get; set; }
    }
}
