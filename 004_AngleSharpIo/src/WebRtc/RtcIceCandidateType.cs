using AngleSharp.Attributes;


namespace AngleSharp.Io.WebRtc
{
    /// <summary>
    /// Represents the various types of an ICE candidate.
    /// </summary>
    /// <remarks>
    /// The specification is defined at
    /// <see href="http://w3c.github.io/webrtc-pc/"/>.
    /// </remarks>
    [DomName("RTCIceCandidateType")]
    [DomLiterals]
    public enum RtcIceCandidateType
    {
        /// <summary>
        /// A host candidate is one where the candidate address is read directly
        /// from any interface, without NAT involvement.
        /// </summary>
        [DomName("host")]
        Host,

        /// <summary>
        /// A server reflexive candidate made for each local candidate address
        /// of a NAT.
        /// </summary>
        [DomName("srflx")]
        Srflx,

        /// <summary>
        /// A peer reflexive candidate is created when a connection check comes
        /// from the remote peer and have an address discovered by the destination
        /// of the connection check.
        /// </summary>
        [DomName("prflx")]
        Prflx,

        /// <summary>
        /// A relay candidate signifies the use of media relays like TURN.
        /// </summary>
        [DomName("relay")]
        Relay,
    }
}
