using System;

namespace AngleSharp.Io.WebRtc
{
    /// <summary>
    /// Represents either one URL or an array of URLs with the same credentials.
    /// </summary>
    public sealed class RtcIceServerUrls
    {
        /// <summary>
        /// Creates a list of server URLs belonging to one ICE server.
        /// </summary>
        public RtcIceServerUrls(params String[] values) => Values = values ?? Array.Empty<String>();

        /// <summary>
        /// Gets the provided URLs.
        /// </summary>
        public String[] Values { get; }

        /// <summary>
        /// Writes go straight into the shared Values array, with no copy made.
        /// </summary>
        public String this[Int32 index]
        {
            get => Values[index];
            set => Values[index] = value;
        }

        /// <summary>
        /// A single string becomes a one-element list. A null string gives a list holding one null,
        /// which Validate rejects.
        /// </summary>
        public static implicit operator RtcIceServerUrls(String value) => new(value);

        public static implicit operator RtcIceServerUrls(String[] values) => new(values);

        /// <summary>
        /// A null wrapper converts to a null array instead of throwing.
        /// </summary>
        public static implicit operator String[](RtcIceServerUrls urls) => urls?.Values;
    }
}
