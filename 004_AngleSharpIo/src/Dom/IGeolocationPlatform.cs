using System.Threading.Tasks;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the interface of a platform provided geolocation which is used
    /// by the geolocation instances created with
    /// <see cref="IGeolocationProviderFactory"/>.
    /// </summary>
    public interface IGeolocationPlatform
    {
        /// <summary>
        /// Retrieves the current position. This call may fail with an exception
        /// if the position could not be read, for instance when the geolocation
        /// was disabled or the position is currently unavailable.
        /// </summary>
        /// <remarks>
        /// Implementations which need to ask the user for confirmation
        /// additionally need to check the user transient activation of the
        /// owner document, for instance by utilizing the
        /// <see cref="IActivationPolicy"/>.
        /// </remarks>
        /// <param name="options">The options which describe the position request.</param>
        /// <returns>The position reading.</returns>
        Task<GeolocationReading> GetCurrentPositionAsync(GeolocationOptions options);
    }
}
