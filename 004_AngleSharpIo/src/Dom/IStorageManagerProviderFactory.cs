using AngleSharp.Browser.Dom;
using AngleSharp.Io.Dom;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the interface for the (default) storage management provider
    /// factory. All storage manager instances created with this factory
    /// delegate to the platform layer provided as service in order to really
    /// estimate and persist any kind of storage. If no platform layer is
    /// provided every call of the storage manager will fail.
    /// </summary>
    /// <remarks>
    /// The specification is defined at
    /// <see href="http://w3c.github.io/storage/"/>.
    /// </remarks>
    public interface IStorageManagerProviderFactory
    {
        /// <summary>
        /// Gets the storage manager instance of the specific navigator.
        /// </summary>
        /// <remarks>Should return always a non-null storage manager.</remarks>
        /// <param name="navigator">The navigator to get the storage manager for.</param>
        /// <returns>The storage manager provider to use.</returns>
        StorageManager GetStorageManager(INavigator navigator);
    }
}
