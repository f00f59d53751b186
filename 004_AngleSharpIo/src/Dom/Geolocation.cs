using AngleSharp.Attributes;
using System;
using System.Threading.Tasks;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Provides a cancellable geolocation API with an exchangeable provider.
    /// </summary>
    [DomName("Geolocation")]
    public sealed class Geolocation
    {
        private readonly IGeolocationPlatform _platform;
        private readonly Permissions? _permissions;

        /// <summary>
        /// Creates a geolocation API backed by the platform provider.
        /// </summary>
        /// <param name="platform">The location provider.</param>
        public Geolocation(IGeolocationPlatform platform)
            : this(platform, null)
        {
        }

        /// <summary>
        /// Creates a geolocation API backed by the platform provider and an optional permission check.
        /// </summary>
        /// <param name="platform">The location provider.</param>
        /// <param name="permissions">The optional permission registry.</param>
        public Geolocation(IGeolocationPlatform platform, Permissions? permissions)
        {
            _platform = platform ?? throw new ArgumentNullException(nameof(platform));
            _permissions = permissions;
        }

        /// <summary>
        /// Gets the current position using default options.
        /// </summary>
        [DomName("getCurrentPosition")]
        public Task<GeolocationPosition> GetCurrentPosition()
        {
            return GetCurrentPosition(new GeolocationOptions());
        }

        /// <summary>
        /// Gets the current position with the requested options.
        /// </summary>
        [DomName("getCurrentPosition")]
        public async Task<GeolocationPosition> GetCurrentPosition(GeolocationOptions options)
        {
            if (_permissions is not null)
            {
                // The permission check runs before the provider is queried. Without a registry, no
                // check is made.
                await _permissions.EnsureGrantedAsync(PermissionsApi.PermissionNames.Geolocation).ConfigureAwait(false);
            }

            // Null options fall back to defaults, and a null reading becomes the shared empty
            // reading, so the result has zero coordinates rather than being null.
            var reading = await _platform.GetCurrentPositionAsync(options ?? new GeolocationOptions()).ConfigureAwait(false) ?? GeolocationReading.Empty;
            return GeolocationPosition.FromReading(reading);
        }
    }
}
