using AngleSharp.Browser.Dom;
using AngleSharp.Io.Dom;
using System;
using System.Runtime.CompilerServices;

namespace AngleSharp.Io.GeolocationApi
{
    /// <summary>
    /// Creates geolocation objects that use a geolocation platform.
    /// </summary>
    public sealed class GeolocationProviderFactory : IGeolocationProviderFactory
    {
        private readonly IGeolocationPlatform _platform;
        /// <summary>
        /// The weak table ties each Geolocation to its navigator's lifetime, so a window keeps one
        /// instance and it is freed along with the navigator.
        /// </summary>
        private readonly ConditionalWeakTable<INavigator, Io.Dom.Geolocation> _geolocations;

        /// <summary>
        /// Creates a new geolocation provider factory.
        /// </summary>
        /// <param name="platform">The platform that resolves the geolocation.</param>
        public GeolocationProviderFactory(IGeolocationPlatform platform)
        {
            _platform = platform ?? throw new ArgumentNullException(nameof(platform));
            _geolocations = new ConditionalWeakTable<INavigator, Io.Dom.Geolocation>();
        }

        /// <inheritdoc />
        public Io.Dom.Geolocation GetGeolocation(INavigator navigator)
        {
            // A null navigator yields null rather than throwing.
            return navigator == null ? null : _geolocations.GetValue(navigator, _ => new Io.Dom.Geolocation(_platform, navigator.Permissions()));
        }
    }
}
