using AngleSharp.Attributes;
using System;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Represents geographic coordinates.
    /// </summary>
    [DomName("GeolocationCoordinates")]
    public sealed class GeolocationCoordinates
    {
        /// <summary>
        /// Values are stored as given, with no range checks on latitude, longitude or accuracy.
        /// </summary>
        internal GeolocationCoordinates(Double latitude, Double longitude, Double accuracy, Double? altitude, Double? altitudeAccuracy, Double? heading, Double? speed)
        {
            Latitude = latitude;
            Longitude = longitude;
            Accuracy = accuracy;
            Altitude = altitude;
            AltitudeAccuracy = altitudeAccuracy;
            Heading = heading;
            Speed = speed;
        }

        /// <summary>
        /// Gets the latitude in decimal degrees.
        /// </summary>
        [DomName("latitude")]
        public Double Latitude
        {
            get;
        }

        /// <summary>
        /// Gets the longitude in decimal degrees.
        /// </summary>
        [DomName("longitude")]
        public Double Longitude
        {
            get;
        }

        /// <summary>
        /// Gets the horizontal accuracy in meters.
        /// </summary>
        [DomName("accuracy")]
        public Double Accuracy
        {
            get;
        }

        /// <summary>
        /// Gets the altitude in meters.
        /// </summary>
        [DomName("altitude")]
        public Double? Altitude
        {
            // Null means the provider gave no altitude, while 0 is a real altitude.
            get;
        }

        /// <summary>
        /// Gets the altitude accuracy in meters.
        /// </summary>
        [DomName("altitudeAccuracy")]
        public Double? AltitudeAccuracy
        {
            get;
        }

        /// <summary>
        /// Gets the heading in degrees from true north.
        /// </summary>
        [DomName("heading")]
        public Double? Heading
        {
            // Null means no heading was supplied. The value is taken as given and not normalised
            // to 0–360.
            get;
        }

        /// <summary>
        /// Gets the speed in meters per second.
        /// </summary>
        [DomName("speed")]
        public Double? Speed
        {
            get;
        }
    }
}
