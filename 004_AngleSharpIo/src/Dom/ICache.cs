using AngleSharp;
using AngleSharp.Attributes;
using AngleSharp.Io;
using System;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// A Cache provides persistent storage for Request / Response pairs.
    /// </summary>
    [DomName("Cache"), DomExposed("Window")]
    public interface ICache
    {
        /// <summary>
        /// Stores a response for a given request address.
        /// </summary>
        /// <param name="requestAddress">The address of the request.</param>
        /// <param name="response">The response to store.</param>
        [DomName("put")]
        void Put(String requestAddress, IResponse response);

        /// <summary>
        /// Retrieves a response for a given request address.
        /// </summary>
        /// <param name="requestAddress">The address of the request to look up.</param>
        /// <returns>The matching response, or null if none was found.</returns>
        [DomName("match")]
        IResponse Match(String requestAddress);

        /// <summary>
        /// Removes a response from the cache.
        /// </summary>
        /// <param name="requestAddress">The address of the request to remove.</param>
        /// <returns>True if a response was deleted, false otherwise.</returns>
        [DomName("delete")]
        Boolean Delete(String requestAddress);

        /// <summary>
        /// Returns the keys (request addresses) present in the cache.
        /// </summary>
        /// <returns>The array of request addresses.</returns>
        [DomName("keys")]
        String[] Keys();

        /// <summary>
        /// Clears all entries from the cache.
        /// </summary>
        [DomName("clear")]
        void Clear();
    }
}
