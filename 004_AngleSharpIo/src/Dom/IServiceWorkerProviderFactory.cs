using AngleSharp.Browser.Dom;
using AngleSharp.Io.Dom;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the interface for providing service worker containers for a given navigator instance.
    /// </summary>
    public interface IServiceWorkerProviderFactory
    {
        /// <summary>
        /// Gets the service worker container for the provided navigator.
        /// </summary>
        /// <remarks>Should return always a non-null container.</remarks>
        /// <param name="navigator">The navigator to get the container for.</param>
        /// <returns>The service worker container provider to use.</returns>
        ServiceWorkerContainer GetServiceWorkerContainer(INavigator navigator);
    }
}
