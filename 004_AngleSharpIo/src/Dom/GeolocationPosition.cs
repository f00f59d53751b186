/*
 * Turns a raw provider reading into the immutable position object exposed to the DOM, nesting the
 * coordinates under a timestamp.
 */
using AngleSharp.Attributes;
using System;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Represents a geolocation observation.
    /// </summary>
    [DomName("GeolocationPosition")]
    public sealed class GeolocationPosition
    {
        internal GeolocationPosition(GeolocationCoordinates coordinates, Int64 timestamp)
        {
            Coordinates = coordinates;
            Timestamp = timestamp;
        }

        /// <summary>
        /// Gets the geographic coordinates of the observation.
        /// </summary>
        [DomName("coords")]
        public GeolocationCoordinates Coordinates
        {
            get;
        }

        /// <summary>
        /// Gets the UTC timestamp in milliseconds.
        /// </summary>
        [DomName("timestamp")]
        public Int64 Timestamp
        {
            get;
        }

        /// <summary>
        /// Copies every coordinate field unchanged, including null optional values; only the
        /// timestamp is adjusted.
        /// </summary>
        internal static GeolocationPosition FromReading(GeolocationReading reading)
        {
            // A zero or negative reading timestamp, as in the default empty reading, is replaced
            // by the current UTC time in Unix milliseconds.
            var timestamp = reading.Timestamp > 0 ? reading.Timestamp : DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            return new GeolocationPosition(
                new GeolocationCoordinates(
                    reading.Latitude,
                    reading.Longitude,
                    reading.Accuracy,
                    reading.Altitude,
                    reading.AltitudeAccuracy,
                    reading.Heading,
                    reading.Speed),
                timestamp);
        }
    }
}
