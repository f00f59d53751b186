namespace AngleSharp.Io.StorageManagerApi
{
    using AngleSharp.Browser.Dom;
    using AngleSharp.Dom;
    using AngleSharp.Io.Dom;
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Factory for storage manager instances. Every navigator receives its
    /// own, cached storage manager instance.
    /// </summary>
    public sealed class StorageManagerProviderFactory : IStorageManagerProviderFactory
    {
        #region Fields

        private readonly IStorageManagerPlatform _platform;
        /// <summary>
        /// Keys are held weakly, so a cached manager lives only as long as its navigator.
        /// </summary>
        private readonly ConditionalWeakTable<INavigator, StorageManager> _managers;

        #endregion

        #region ctor

        /// <summary>
        /// Creates a new factory with the given platform implementation.
        /// </summary>
        /// <param name="platform">The platform to use for the managers.</param>
        public StorageManagerProviderFactory(IStorageManagerPlatform platform)
        {
            _platform = platform ?? throw new ArgumentNullException(nameof(platform));
            _managers = new ConditionalWeakTable<INavigator, StorageManager>();
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        public StorageManager GetStorageManager(INavigator navigator)
        {
            if (navigator is not null)
            {
                // The origin is read through a delegate on each use, so it follows the navigator's
                // active document; permissions are taken once, when the manager is first created.
                var manager = _managers.GetValue(navigator, _ =>
                    new StorageManager(_platform, () =>
                        GetOrigin(navigator), navigator.Permissions()));
                return manager;
            }

            // A null navigator yields null instead of throwing.
            return null;
        }

        private static String GetOrigin(INavigator navigator) =>
            LockManager.GetOrigin(navigator.GetContext()?.Active?.DefaultView);

        #endregion
    }
}
