using AngleSharp.Browser.Dom;
using AngleSharp.Io.Dom;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the interface for the (default) geolocation provider factory.
    /// All geolocation instances created with this factory delegate to the
    /// platform layer provided as service in order to really determine the
    /// actual position of the underlying device. If no platform layer is
    /// provided every call of the geolocation instance will fail.
    /// </summary>
    public interface IGeolocationProviderFactory
    {
        /// <summary>
        /// Gets the geolocation instance of the specific navigator.
        /// </summary>
        /// <remarks>Should return always a non-null geolocation.</remarks>
        /// <param name="navigator">The navigator to get the geolocation for.</param>
        /// <returns>The geolocation provider to use.</returns>
        Geolocation GetGeolocation(INavigator navigator);
    }
}
