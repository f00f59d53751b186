namespace AngleSharp.Io
{
    using AngleSharp.Dom;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;

    /// <summary>
    /// A response whose parts are set by its creator.
    /// </summary>
    public sealed class DefaultResponse : IResponse
    {
        /// <inheritdoc />
        public HttpStatusCode StatusCode { get; set; } = HttpStatusCode.OK;

        /// <inheritdoc />
        public Url Address { get; set; } = null!;

        /// <inheritdoc />
        public IDictionary<String, String> Headers { get; set; } = new Dictionary<String, String>(StringComparer.OrdinalIgnoreCase);

        /// <inheritdoc />
        public Stream Content { get; set; } = Stream.Null;

        /// <inheritdoc />
        public void Dispose() => Content?.Dispose();
    }
}
