using AngleSharp.Dom;
using AngleSharp.Io.Dom;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the interface for providing a cache provider for a given Window instance.
    /// </summary>
    public interface ICacheProviderFactory
    {
        /// <summary>
        /// Gets the cache storage for the provided window.
        /// </summary>
        /// <remarks>Should return always a non-null cache storage.</remarks>
        /// <param name="window">The window to get the cache for.</param>
        /// <returns>The cache provider to use.</returns>
        ICacheStorage GetCaches(IWindow window);
    }
}
