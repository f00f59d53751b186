using AngleSharp.Attributes;
using System;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Represents geolocation request options.
    /// </summary>
    [DomName("PositionOptions")]
    public sealed class GeolocationOptions
    {
        /// <summary>
        /// Gets or sets a value indicating whether the device should attempt a more precise reading.
        /// </summary>
        [DomName("enableHighAccuracy")]
        public Boolean EnableHighAccuracy
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the maximum time to wait for a reading in milliseconds.
        /// </summary>
        [DomName("timeout")]
        public Int64 Timeout
        {
            // The timeout defaults to 0xFFFFFFFF, the other options to false or 0; all are passed
            // to the provider as set. Nothing here rejects negative values.
            get;
            set;
        } = 0xFFFFFFFF;

        /// <summary>
        /// Gets or sets the maximum age of an acceptable cached reading in milliseconds.
        /// </summary>
        [DomName("maximumAge")]
        public Int64 MaximumAge
        {
            get;
            set;
        }
    }
}
