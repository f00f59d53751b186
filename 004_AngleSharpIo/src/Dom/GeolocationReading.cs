using System;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Represents a raw location reading delivered by a platform provider.
    /// </summary>
    public sealed class GeolocationReading
    {
        /// <summary>
        /// Gets or sets the latitude in decimal degrees.
        /// </summary>
        public Double Latitude
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the longitude in decimal degrees.
        /// </summary>
        public Double Longitude
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the horizontal accuracy in meters.
        /// </summary>
        public Double Accuracy
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the altitude in meters.
        /// </summary>
        public Double? Altitude
        {
            // The nullable values stay null when the provider cannot supply them, and they reach
            // the coordinates unchanged.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the altitude accuracy in meters.
        /// </summary>
        public Double? AltitudeAccuracy
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the heading in degrees from true north.
        /// </summary>
        public Double? Heading
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the speed in meters per second.
        /// </summary>
        public Double? Speed
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the UTC timestamp in milliseconds.
        /// </summary>
        public Int64 Timestamp
        {
            // A value of 0 or less counts as missing, and FromReading substitutes the current
            // time.
            get;
            set;
        }

        /// <summary>
        /// Gets an empty reading.
        /// </summary>
        public static GeolocationReading Empty
        {
            // A single shared instance with settable properties. Changing it alters the fallback
            // for every later lookup that gets no reading.
            get;
        } = new GeolocationReading();
    }
}
