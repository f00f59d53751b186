using AngleSharp.Attributes;

namespace AngleSharp.Io.WebRtc
{
    /// <summary>
    /// The type of a session description.
    /// </summary>
    [DomName("RTCSdpType")]
    [DomLiterals]
    public enum RtcSdpType
    {
        [DomName("offer")] Offer,
        [DomName("pranswer")] Pranswer,
        [DomName("answer")] Answer,
        [DomName("rollback")] Rollback,
    }

    /// <summary>
    /// The state of the offer/answer exchange of a peer connection.
    /// </summary>
    [DomName("RTCSignalingState")]
    [DomLiterals]
    public enum RtcSignalingState
    {
        [DomName("stable")] Stable,
        [DomName("have-local-offer")] HaveLocalOffer,
        [DomName("have-remote-offer")] HaveRemoteOffer,
        [DomName("have-local-pranswer")] HaveLocalPranswer,
        [DomName("have-remote-pranswer")] HaveRemotePranswer,
        [DomName("closed")] Closed,
    }

    /// <summary>
    /// The state of the gathering of local ICE candidates.
    /// </summary>
    [DomName("RTCIceGatheringState")]
    [DomLiterals]
    public enum RtcIceGatheringState
    {
        [DomName("new")] New,
        [DomName("gathering")] Gathering,
        [DomName("complete")] Complete,
    }

    /// <summary>
    /// The state of the ICE transport of a peer connection.
    /// </summary>
    [DomName("RTCIceConnectionState")]
    [DomLiterals]
    public enum RtcIceConnectionState
    {
        [DomName("new")] New,
        [DomName("checking")] Checking,
        [DomName("connected")] Connected,
        [DomName("completed")] Completed,
        [DomName("failed")] Failed,
        [DomName("disconnected")] Disconnected,
        [DomName("closed")] Closed,
    }

    /// <summary>
    /// The overall state of a peer connection.
    /// </summary>
    [DomName("RTCPeerConnectionState")]
    [DomLiterals]
    public enum RtcPeerConnectionState
    {
        [DomName("new")] New,
        [DomName("connecting")] Connecting,
        [DomName("connected")] Connected,
        [DomName("disconnected")] Disconnected,
        [DomName("failed")] Failed,
        [DomName("closed")] Closed,
    }

    /// <summary>
    /// Which ICE candidates may be used; all is the default.
    /// </summary>
    [DomName("RTCIceTransportPolicy")]
    [DomLiterals]
    public enum RtcIceTransportPolicy
    {
        [DomName("all")] All,
        [DomName("relay")] Relay,
    }

    /// <summary>
    /// The policy of RTCP multiplexing.
    /// </summary>
    [DomName("RTCRtcpMuxPolicy")]
    [DomLiterals]
    public enum RtcRtcpMuxPolicy
    {
        [DomName("require")] Require,
    }

    /// <summary>
    /// The component of an ICE candidate.
    /// </summary>
    [DomName("RTCIceComponent")]
    [DomLiterals]
    public enum RtcIceComponent
    {
        [DomName("rtp")] Rtp,
        [DomName("rtcp")] Rtcp,
    }

    /// <summary>
    /// The transport protocol of an ICE candidate.
    /// </summary>
    [DomName("RTCIceProtocol")]
    [DomLiterals]
    public enum RtcIceProtocol
    {
        [DomName("udp")] Udp,
        [DomName("tcp")] Tcp,
    }

    /// <summary>
    /// The TCP type of an ICE candidate.
    /// </summary>
    [DomName("RTCIceTcpCandidateType")]
    [DomLiterals]
    public enum RtcIceTcpCandidateType
    {
        [DomName("active")] Active,
        [DomName("passive")] Passive,
        [DomName("so")] So,
    }
}
