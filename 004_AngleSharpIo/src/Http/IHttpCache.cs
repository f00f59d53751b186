using AngleSharp.Io;
using AngleSharp.Dom;
using System;
using System.Threading;
using System.Threading.Tasks;


namespace AngleSharp.Io.Http
{
    /// <summary>
    /// Defines the interface for a HTTP cache (storage hypermedia resources).
    /// </summary>
    public interface IHttpCache
    {
        /// <summary>
        /// Gets the options which are used for the cache.
        /// </summary>
        HttpCacheOptions Options { get; }

        /// <summary>
        /// Sends the request, leveraging the cache where applicable.
        /// </summary>
        /// <param name="request">The request to send.</param>
        /// <param name="network">The network dispatcher for the actual request.</param>
        /// <param name="cancel">The cancellation token.</param>
        /// <returns>The response.</returns>
        Task<IResponse> SendAsync(Request request, Func<Request, CancellationToken, Task<IResponse>> network, CancellationToken cancel);

        /// <summary>
        /// Matches the request against the cache.
        /// </summary>
        /// <param name="request">The request to match.</param>
        /// <param name="cancel">The cancellation token.</param>
        /// <returns>The response.</returns>
        Task<IResponse> MatchAsync(Request request, CancellationToken cancel);

        /// <summary>
        /// Removes the cache entry for the given address.
        /// </summary>
        /// <param name="address">The address of the cache entry to remove.</param>
        /// <param name="cancel">The cancellation token.</param>
        /// <returns>The task for the removal.</returns>
        Task<Boolean> RemoveAsync(Url address, CancellationToken cancel);

        /// <summary>
        /// Clears all cache entries for the given origin.
        /// </summary>
        /// <param name="origin">The origin for which entries should be removed.</param>
        /// <param name="cancel">The cancellation token.</param>
        /// <returns>The task for the clearance.</returns>
        Task ClearAsync(String origin, CancellationToken cancel);

        /// <summary>
        /// Clears all cache entries for all origins.
        /// </summary>
        /// <param name="cancel">The cancellation token.</param>
        /// <returns>The task for the clearance.</returns>
        Task ClearAsync(CancellationToken cancel);
    }
}
