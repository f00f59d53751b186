using AngleSharp.Io;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;


namespace AngleSharp.Io.Http
{
    /// <summary>
    /// Represents the interface of a HTTP cache.
    /// </summary>
    public interface IHttpCacheHandler
    {
        /// <summary>
        /// Reads the entries of an entity from the cache.
        /// </summary>
        /// <param name="origin">The origin of the entity which is stored.</param>
        /// <param name="key">The key of the entity which is stored.</param>
        /// <param name="cancel">The cancellation token.</param>
        /// <returns>The associated cache entries to the given origin and key.</returns>
        Task<IReadOnlyList<HttpCacheEntry>> ReadAsync(String origin, String key, CancellationToken cancel);

        /// <summary>
        /// Writes the specified entries to the cache as an entity uniquely
        /// identified by the given origin and key.
        /// </summary>
        /// <param name="origin">The origin of the entity which should be stored.</param>
        /// <param name="key">The key of the entity which should be stored.</param>
        /// <param name="entries">The list of entries which should be stored at the given key.</param>
        /// <param name="cancel">The cancellation token.</param>
        /// <returns>The task regarding the write.</returns>
        Task WriteAsync(String origin, String key, IEnumerable<HttpCacheEntry> entries, CancellationToken cancel);

        /// <summary>
        /// Gets all origins for which a cache entity is stored.
        /// </summary>
        /// <returns>All origins in the cache.</returns>
        IEnumerable<String> GetOrigins();

        /// <summary>
        /// Gets all keys of cache entities for the given origin.
        /// </summary>
        /// <param name="origin">The origin for which the entities should be given.</param>
        /// <returns>The keys of the cache entities for the given origin.</returns>
        IEnumerable<String> GetKeys(String origin);
    }
}
