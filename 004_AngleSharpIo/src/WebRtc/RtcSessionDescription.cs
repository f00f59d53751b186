namespace AngleSharp.Io.WebRtc
{
    using AngleSharp.Attributes;
    using System;

    /// <summary>
    /// Represents a session description and the type that specifies its purpose
    /// in the session negotiation.
    /// </summary>
    [DomName("RTCSessionDescription")]
    public sealed class RtcSessionDescription
    {
        #region ctor

        /// <summary>
        /// Creates a new session description from the initializer.
        /// </summary>
        /// <param name="description">The session description members.</param>
        [DomConstructor]
        public RtcSessionDescription(RtcSessionDescriptionInit description)
        {
            // A null initializer and a missing type both end up as null here, so both raise the
            // same exception.
            var type = description?.Type;

            if (type == null)
            {
                throw new InvalidOperationException(
                    "The type of the session description is required.");
            }

            Type = type.Value;
            // A null text becomes empty, and the internal constructor does the same, so Sdp is
            // never null on an instance.
            Sdp = description.Sdp ?? String.Empty;
        }

        /// <summary>
        /// Takes a non-nullable type, so there is no missing-type check on this path.
        /// </summary>
        internal RtcSessionDescription(
            RtcSdpType type,
            String sdp)
        {
            Type = type;
            Sdp = sdp ?? String.Empty;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the type of the current session description.
        /// </summary>
        [DomName("type")]
        public RtcSdpType Type
        {
            get;
        }

        /// <summary>
        /// Gets the session description in Session Description Protocol.
        /// </summary>
        [DomName("sdp")]
        public String Sdp
        {
            get;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Serializes the session description to a JSON-compatible structure.
        /// </summary>
        /// <returns>The resulting initializer.</returns>
        [DomName("toJSON")]
        public RtcSessionDescriptionInit ToJson() =>
            new RtcSessionDescriptionInit
            {
                Type = Type,
                Sdp = Sdp
            };

        #endregion
    }
}
