namespace AngleSharp.Io.Http
{
    /// <summary>
    /// Defines the modes which can be used for requests and the cache.
    /// </summary>
    public enum HttpCacheMode
    {
        /// <summary>
        /// Makes requests ignore the cache, and instructs the cache to be
        /// updated from the origin if the fresh checks fail. In other words,
        /// be cheap but correct.
        /// </summary>
        Default = 0,

        /// <summary>
        /// Makes requests ignore the cache as far as reading from it. It also
        /// ensures the response won't be cached, overwriting any existing
        /// cache entries with the response. Essentially treats the cache as
        /// non-existent, although it is still for viewing and debugging
        /// purposes.
        /// </summary>
        NoStore = 1,

        /// <summary>
        /// Makes requests ignore the cache, and instructs the cache to be
        /// updated from the origin. Essentially a reaffirmation that the
        /// target resource is what the cache is pointing at, and if anything
        /// changes, let the cache know.
        /// </summary>
        Reload = 2,

        /// <summary>
        /// Instructs the cache to skip freshness checks and use whatever it
        /// has. Only hits origin if there is nothing in the cache. If being
        /// out-of-date is okay, this mode saves network trips.
        /// </summary>
        NoCache = 3,

        /// <summary>
        /// Instructs the cache to skip freshness checks and use whatever it
        /// has. Only hits origin if there is nothing in the cache, in which
        /// case it does not adhere to any caching constraint headers and
        /// instead simply caches the response to any GET request.
        /// </summary>
        ForceCache = 4,

        /// <summary>
        /// Instructs the cache to skip freshness checks and use whatever it
        /// has. If the cache does not contain a corresponding entry for the
        /// request, it returns a 504 Gateway Timeout response.
        /// </summary>
        OnlyIfCached = 5,
    }
}
