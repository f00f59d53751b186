using AngleSharp;
using AngleSharp.Attributes;
using AngleSharp.Io;
using System;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// The CacheStorage interface represents the storage for Cache objects, analogous in
    /// exposure to the standard local storage interface. It is exposed on the global scope
    /// through the caches property.
    /// </summary>
    [DomName("CacheStorage"), DomExposed("Window")]
    public interface ICacheStorage
    {
        /// <summary>
        /// Opens the named cache and returns a promise that resolves to a Cache object.
        /// </summary>
        /// <param name="name">The name of the cache to open.</param>
        /// <returns>The cache instance.</returns>
        [DomName("open")]
        ICache Open(String name);

        /// <summary>
        /// Removes the named cache and returns a promise that resolves to a boolean (true if
        /// the cache exists and is removed, otherwise false).
        /// </summary>
        /// <param name="name">The name of the cache to delete.</param>
        /// <returns>True if the cache was deleted, false otherwise.</returns>
        [DomName("delete")]
        Boolean Delete(String name);

        /// <summary>
        /// Returns a list of Cache names stored in this CacheStorage instance.
        /// </summary>
        /// <returns>The array of existing cache names.</returns>
        [DomName("keys")]
        String[] Keys();
    }
}
