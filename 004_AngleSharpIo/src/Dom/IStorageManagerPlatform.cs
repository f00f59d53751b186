using System;
using System.Threading.Tasks;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the interface of a platform provided storage management
    /// mechanism which is used by the storage manager instances created with
    /// <see cref="IStorageManagerProviderFactory"/>.
    /// </summary>
    public interface IStorageManagerPlatform
    {
        /// <summary>
        /// Determines the storage estimate of the storage for the specified
        /// origin. This call may fail with an exception if the estimation
        /// failed.
        /// </summary>
        /// <param name="origin">The origin which caused the operation.</param>
        /// <returns>The returned promise.</returns>
        Task<StorageEstimate> EstimateAsync(String origin);

        /// <summary>
        /// Requests persistent storage for the specified origin. This call may
        /// fail with an exception if the storage could not be made persistent.
        /// </summary>
        /// <param name="origin">The origin which caused the operation.</param>
        /// <returns>The returned promise with true if persisted otherwise false.</returns>
        Task<Boolean> PersistAsync(String origin);

        /// <summary>
        /// Determines the persistent status of the storage for the specified
        /// origin. This call may fail with an exception if the persistence
        /// status could not be determined.
        /// </summary>
        /// <param name="origin">The origin which caused the operation.</param>
        /// <returns>The returned promise with true if persisted otherwise false.</returns>
        Task<Boolean> PersistedAsync(String origin);
    }
}
