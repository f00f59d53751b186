namespace AngleSharp.Io.Http
{
    using System;

    /// <summary>
    /// Options describing the behavior of an <see cref="IHttpCache"/>.
    /// </summary>
    public sealed class HttpCacheOptions
    {
        /// <summary>
        /// Gets or sets the storage for the cached resources.
        /// </summary>
        public IHttpCacheHandler Handler { get; set; } = new MemoryHttpCacheHandler();

        /// <summary>
        /// Gets or sets the default behavior of the cache.
        /// </summary>
        public HttpCacheMode Mode { get; set; }

        /// <summary>
        /// Gets or sets the largest response, in bytes, that may be cached.
        /// </summary>
        public Int64 MaxEntrySize { get; set; } = 10 * 1024 * 1024;

        /// <summary>
        /// Gets or sets if responses may be stored without explicit expiration information.
        /// </summary>
        public Boolean UseHeuristicFreshness { get; set; } = true;

        /// <summary>
        /// Gets or sets an optional callback that may prevent requests from ever touching the cache.
        /// </summary>
        public Func<Request, Boolean> Bypass { get; set; }
    }
}
