using System;
using AngleSharp.Attributes;
using AngleSharp.Dom.Events;

namespace AngleSharp.Io.WebRtc
{
    [DomName("RTCPeerConnectionIceEvent")]
    public sealed class RtcPeerConnectionIceEvent : Event
    {
        /// <summary>
        /// A null candidate is allowed and is exposed as a null Candidate.
        /// </summary>
        public RtcPeerConnectionIceEvent(String type, RtcIceCandidate candidate, String? url = null)
            : base(type)
        {
            Candidate = candidate;
            Url = url;
        }

        /// <summary>
        /// The generated ICE candidate, or undefined if the end of candidate
        /// gathering has been reached.
        /// </summary>
        [DomName("candidate")]
        public RtcIceCandidate? Candidate { get; }

        /// <summary>
        /// The URL of the STUN or TURN server that returned the candidate.
        /// </summary>
        [DomName("url")]
        public String? Url { get; }
    }
}
