using AngleSharp.Attributes;


namespace AngleSharp.Io.WebRtc
{
    /// <summary>
    /// Describes the policy which indicates if media is bundled onto a single
    /// transport or separate transports.
    /// </summary>
    /// <remarks>
    /// The specification is defined at
    /// <see href="http://w3c.github.io/webrtc-pc/"/>.
    /// </remarks>
    [DomName("RTCBundlePolicy")]
    [DomLiterals]
    public enum RtcBundlePolicy
    {
        /// <summary>
        /// Negotiate separate audio and video channels to use separately (the
        /// RTP and RTCP channels), while sending everything else over the same
        /// connection.
        /// </summary>
        [DomName("balanced")]
        Balanced,

        /// <summary>
        /// Negotiate separate audio and video channels to use separately (the
        /// RTP and RTCP channels) and use the same channels for data.
        /// </summary>
        [DomName("max-compat")]
        MaxCompat,

        /// <summary>
        /// Send all media and data on a single channel. This is not compatible
        /// with non-bundle endpoints.
        /// </summary>
        [DomName("max-bundle")]
        MaxBundle,
    }
}
