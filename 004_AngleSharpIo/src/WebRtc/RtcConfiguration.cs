using AngleSharp.Attributes;
using System;
using System.Linq;

namespace AngleSharp.Io.WebRtc
{
    /// <summary>
    /// Represents the WebIDL dictionary RTCConfiguration.
    /// </summary>
    [DomName("RTCConfiguration")]
    public sealed class RtcConfiguration
    {
        /// <summary>
        /// The ICE servers available to establish the connection.
        /// </summary>
        [DomName("iceServers")]
        public RtcIceServer[] IceServers { get; set; } = Array.Empty<RtcIceServer>();

        /// <summary>
        /// The policy controlling the ICE candidate types gathered.
        /// </summary>
        [DomName("iceTransportPolicy")]
        public RtcIceTransportPolicy IceTransportPolicy { get; set; }

        /// <summary>
        /// The policy controlling whether media need be bundled.
        /// </summary>
        [DomName("bundlePolicy")]
        public RtcBundlePolicy BundlePolicy { get; set; }

        /// <summary>
        /// The policy controlling the use of RTCP multiplexing.
        /// </summary>
        [DomName("rtcpMuxPolicy")]
        public RtcRtcpMuxPolicy RtcpMuxPolicy { get; set; }

        /// <summary>
        /// The number of candidates to pre-gather.
        /// </summary>
        [DomName("iceCandidatePoolSize")]
        public byte IceCandidatePoolSize { get; set; }

        /// <summary>
        /// Produces a deep copy: null servers are dropped, and a null server array becomes an empty
        /// one. Each remaining server is cloned, so later changes to the caller's objects do not
        /// reach the copy.
        /// </summary>
        internal RtcConfiguration Clone() => new()
        {
            IceServers = (IceServers ?? Array.Empty<RtcIceServer>()).Where(m => m != null).Select(m => m.Clone()).ToArray(),
            IceTransportPolicy = IceTransportPolicy,
            BundlePolicy = BundlePolicy,
            RtcpMuxPolicy = RtcpMuxPolicy,
            IceCandidatePoolSize = IceCandidatePoolSize,
        };

        /// <summary>
        /// Checks only the ICE servers. The enum policies and the pool size have no extra rules
        /// here.
        /// </summary>
        internal void Validate()
        {
            // A null array passes validation, matching the way Clone treats it.
            foreach (var server in IceServers ?? Array.Empty<RtcIceServer>())
            {
                // Null entries are skipped rather than rejected. This is consistent with Clone
                // dropping them.
                server?.Validate();
            }
        }
    }
}
