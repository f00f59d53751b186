using AngleSharp.Attributes;


namespace AngleSharp.Io.WebRtc
{
    /// <summary>
    /// Defines the various states of the WebRtc data channel.
    /// </summary>
    /// <remarks>
    /// The specification is defined at
    /// <see href="http://w3c.github.io/webrtc-pc/"/>.
    /// </remarks>
    [DomName("RTCDataChannelState")]
    [DomLiterals]
    public enum RtcDataChannelState
    {
        /// <summary>
        /// Indicates that the ICE agent is waiting to finish gathering addresses,
        /// or is in the process of adding remote candidates.
        /// </summary>
        [DomName("connecting")]
        Connecting,

        /// <summary>
        /// Represents a finished ICE agent which has discovered a usable
        /// connection.
        /// </summary>
        [DomName("open")]
        Open,

        /// <summary>
        /// Indicates an ICE agent which is in the process of shutting down
        /// and releasing resources.
        /// </summary>
        [DomName("closing")]
        Closing,

        /// <summary>
        /// Represents an ICE agent which has shut down and released resources.
        /// </summary>
        [DomName("closed")]
        Closed,
    }
}
