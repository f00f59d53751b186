namespace AngleSharp.Io.WebRtc
{
    /// <summary>
    /// Defines the interface of a platform provided WebRTC implementation which
    /// is used to create the peer connections.
    /// </summary>
    /// <remarks>
    /// The specification of WebRTC can be found at
    /// <see href="http://w3c.github.io/webrtc-pc/"/>.
    /// </remarks>
    public interface IRtcPlatform
    {
        /// <summary>
        /// Creates a peer connection for the given configuration.
        /// </summary>
        /// <param name="host">The host for callbacks.</param>
        /// <param name="configuration">The peer configuration.</param>
        /// <returns>The created peer.</returns>
        IRtcPeer CreatePeer(IRtcPeerHost host, RtcConfiguration configuration);
    }
}
