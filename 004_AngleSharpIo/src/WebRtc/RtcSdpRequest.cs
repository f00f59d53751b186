using System;

namespace AngleSharp.Io.WebRtc
{
    /// <summary>
    /// What a peer connection asks its platform peer for when it creates an offer or an answer.
    /// </summary>
    public sealed class RtcSdpRequest
    {
        /// <summary>
        /// Gets or sets if the ICE agent restarts (new ufrag and password).
        /// </summary>
        public Boolean IceRestart { get; set; }

        /// <summary>
        /// Gets or sets if the connection has data channels, which need an application section.
        /// </summary>
        public Boolean HasDataChannels { get; set; }

        /// <summary>
        /// Gets or sets the local description in force, if any.
        /// </summary>
        public RtcSessionDescription? LocalDescription { get; set; }

        /// <summary>
        /// Gets or sets the remote description in force, if any.
        /// </summary>
        public RtcSessionDescription? RemoteDescription { get; set; }
    }
}
