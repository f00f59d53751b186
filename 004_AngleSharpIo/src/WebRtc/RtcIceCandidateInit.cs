using System;
using AngleSharp.Attributes;

namespace AngleSharp.Io.WebRtc
{
    /// <summary>
    /// Plain property bag. It is used as constructor input for RtcIceCandidate and as the result of
    /// toJSON.
    /// </summary>
    [DomName("RTCIceCandidateInit")]
    public sealed class RtcIceCandidateInit
    {
        /// <summary>
        /// The SDP candidate attribute.
        /// </summary>
        [DomName("candidate")]
        public String Candidate { get; set; } = String.Empty;

        /// <summary>
        /// The identifier of the media stream the transport belongs to.
        /// </summary>
        [DomName("sdpMid")]
        public String? SdpMid { get; set; }

        /// <summary>
        /// The zero-based index of the media stream the transport belongs to.
        /// </summary>
        [DomName("sdpMLineIndex")]
        public UInt16? SdpMLineIndex { get; set; }

        /// <summary>
        /// The username fragment that the ICE agent uses to authenticate.
        /// </summary>
        [DomName("usernameFragment")]
        public String? UsernameFragment { get; set; }
    }
}
