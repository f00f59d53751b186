using AngleSharp.Attributes;
using System;

namespace AngleSharp.Io.WebRtc
{
    /// <summary>
    /// Represents the WebIDL dictionary RTCDataChannelInit.
    /// </summary>
    [DomName("RTCDataChannelInit")]
    public sealed class RtcDataChannelInit
    {
        /// <summary>
        /// Whether messages arrive in-order.
        /// </summary>
        [DomName("ordered")]
        public Boolean Ordered { get; set; } = true;

        /// <summary>
        /// The time window in milliseconds for retransmitting failed packets.
        /// </summary>
        [DomName("maxPacketLifeTime")]
        public UInt16? MaxPacketLifeTime { get; set; }

        /// <summary>
        /// The number of retransmissions before the packet is dropped.
        /// </summary>
        [DomName("maxRetransmits")]
        public UInt16? MaxRetransmits { get; set; }

        /// <summary>
        /// The subprotocol used.
        /// </summary>
        [DomName("protocol")]
        public String Protocol { get; set; } = string.Empty;

        /// <summary>
        /// Indicates if the data channel has been negotiated.
        /// </summary>
        [DomName("negotiated")]
        public Boolean Negotiated { get; set; }

        /// <summary>
        /// The id of the stream used for negotiated channels.
        /// </summary>
        [DomName("id")]
        public UInt16? Id { get; set; }
    }
}
