namespace AngleSharp.Io.StorageManagerApi
{
    using AngleSharp.Io.Dom;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// An in-memory implementation of the storage manager platform. The estimate
    /// is dynamic, and the persistence can be toggled.
    /// </summary>
    public sealed class MemoryStorageManagerPlatform : IStorageManagerPlatform
    {
        #region Fields

        /// <summary>
        /// Origins that have been granted persistence; every access locks on the set itself.
        /// </summary>
        private readonly HashSet<String> _persisted;

        #endregion

        #region ctor

        /// <summary>
        /// Creates a new memory storage manager platform.
        /// </summary>
        public MemoryStorageManagerPlatform()
        {
            _persisted = new HashSet<String>(StringComparer.Ordinal);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Sets or gets the reported quota for all origins.
        /// </summary>
        public UInt64 Quota
        {
            // Defaults to zero; EstimateAsync reports this and Usage for every origin, ignoring
            // the origin argument.
            get;
            set;
        }

        /// <summary>
        /// Sets or gets the reported usage for all origins.
        /// </summary>
        public UInt64 Usage
        {
            get;
            set;
        }

        /// <summary>
        /// Sets or gets if origins may become eviction exempt.
        /// </summary>
        public Boolean AllowPersistence
        {
            get;
            set;
        } = true;

        #endregion

        #region Methods

        /// <inheritdoc />
        public Task<StorageEstimate> EstimateAsync(String origin) =>
            Task.FromResult(new StorageEstimate
            {
                Usage = Usage,
                Quota = Quota
            });

        /// <inheritdoc />
        public Task<Boolean> PersistAsync(String origin)
        {
            lock (_persisted)
            {
                // Turning AllowPersistence off later doesn't remove origins already granted, so
                // they still report true.
                if (AllowPersistence)
                {
                    _persisted.Add(origin);
                }

                // Reports the state after the attempt, so a second call for the same origin
                // returns the same result and adds nothing.
                return Task.FromResult(_persisted.Contains(origin));
            }
        }

        /// <inheritdoc />
        public Task<Boolean> PersistedAsync(String origin)
        {
            lock (_persisted)
            {
                return Task.FromResult(_persisted.Contains(origin));
            }
        }

        #endregion
    }
}
