/*
 * Event that hands an RtcDataChannel to its listeners; the channel is fixed at construction.
 */
using System;
using AngleSharp.Attributes;
using AngleSharp.Dom.Events;

namespace AngleSharp.Io.WebRtc
{
    [DomName("RTCDataChannelEvent")]
    public sealed class RtcDataChannelEvent : Event
    {
        public RtcDataChannelEvent(String type, RtcDataChannel channel) : base(type)
        {
            // A null channel throws ArgumentNullException, so readers of Channel never see null.
            Channel = channel ?? throw new ArgumentNullException(nameof(channel));
        }

        /// <summary>
        /// The data channel.
        /// </summary>
        [DomName("channel")]
        public RtcDataChannel Channel { get; }
    }
}
