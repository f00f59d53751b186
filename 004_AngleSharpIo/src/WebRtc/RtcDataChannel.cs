using System;
using System.Collections.Generic;
using AngleSharp.Attributes;
using AngleSharp.Dom;
using AngleSharp.Dom.Events;

namespace AngleSharp.Io.WebRtc
{
    /// <summary>
    /// Data channel exposed to page scripts. State only moves forward: Connecting, Open, Closing,
    /// Closed. Messages received while Connecting are queued and delivered after the open event.
    /// </summary>
    [DomName("RTCDataChannel")]
    public sealed class RtcDataChannel : EventTarget
    {
        // Messages received before the channel opened are delivered once it does.
        private readonly RtcPeerConnection _connection;
        private readonly Queue<Object> _early;

        private RtcDataChannelState _readyState;
        private String _binaryType;

        /// <summary>
        /// Only the peer connection creates channels. Options are copied once, so later changes to
        /// the init object have no effect. A null protocol becomes an empty string.
        /// </summary>
        internal RtcDataChannel(RtcPeerConnection connection, String label, RtcDataChannelInit options)
        {
            _connection = connection;
            _early = new Queue<Object>();
            _readyState = RtcDataChannelState.Connecting;
            _binaryType = "arraybuffer";

            Label = label;
            Ordered = options.Ordered;
            MaxPacketLifeTime = options.MaxPacketLifeTime;
            MaxRetransmits = options.MaxRetransmits;
            Protocol = options.Protocol ?? String.Empty;
            Negotiated = options.Negotiated;
            Id = options.Negotiated ? options.Id : null;
        }

        /// <summary>
        /// The label passed when the data channel was created.
        /// </summary>
        [DomName("label")]
        public String Label { get; }

        /// <summary>
        /// Whether the channel delivers messages in order.
        /// </summary>
        [DomName("ordered")]
        public Boolean Ordered { get; }

        /// <summary>
        /// The specified maximum number of milliseconds in which messages may
        /// be retransmitted, if any.
        /// </summary>
        [DomName("maxPacketLifeTime")]
        public UInt16? MaxPacketLifeTime { get; }

        /// <summary>
        /// The number of times a message will be retransmitted, if a floor was
        /// specified.
        /// </summary>
        [DomName("maxRetransmits")]
        public UInt16? MaxRetransmits { get; }

        /// <summary>
        /// The sub-protocol, which if non-empty was negotiated with the remote
        /// peer.
        /// </summary>
        [DomName("protocol")]
        public String Protocol { get; }

        /// <summary>
        /// Whether the id was negotiated out of band rather than announced in
        /// band by the remote peer.
        /// </summary>
        [DomName("negotiated")]
        public Boolean Negotiated { get; }

        /// <summary>
        /// The ID used to identify the channel, or undefined for a channel
        /// that will be assigned one automatically during negotiation.
        /// </summary>
        [DomName("id")]
        public UInt16? Id { get; internal set; }

        /// <summary>
        /// The state of the channel.
        /// </summary>
        [DomName("readyState")]
        public RtcDataChannelState ReadyState
        {
            get { return _readyState; }
        }

        /// <summary>
        /// The number of useful data bytes of data buffered using send(), but
        /// not yet transmitted. Reading this value never reports more than the
        /// data that was placed in the send buffer using send(). Note that
        /// data that was passed to the underlying transport, but not yet sent
        /// to the remote peer, is not included in the returned amount.
        /// </summary>
        [DomName("bufferedAmount")]
        public UInt32 BufferedAmount
        {
            get { return 0u; }
        }

        /// <summary>
        /// The threshold, in bytes, used to infer just how much data is
        /// buffered with regards to a bufferedamountlow event.
        /// </summary>
        [DomName("bufferedAmountLowThreshold")]
        public UInt32 BufferedAmountLowThreshold
        {
            get;
            set;
        }

        /// <summary>
        /// The type of object to be received when receiving a binary message
        /// from the remote peer.
        /// </summary>
        [DomName("binaryType")]
        public String BinaryType
        {
            // Reads back the last accepted value, which starts as "arraybuffer".
            get
            {
                return _binaryType;
            }
            set
            {
                // Any value other than "arraybuffer" or "blob" is ignored and the previous value
                // is kept, with no exception.
                if (value == "arraybuffer" || value == "blob")
                {
                    _binaryType = value;
                }
            }
        }

        /// <summary>
        /// The event that is raised when the channel opened.
        /// </summary>
        [DomName("onopen")]
        public event DomEventHandler Opened
        {
            add { AddEventListener(RtcEventNames.Open, value, false); }
            remove { RemoveEventListener(RtcEventNames.Open, value, false); }
        }

        /// <summary>
        /// The event that is raised when a message arrived.
        /// </summary>
        [DomName("onmessage")]
        public event DomEventHandler Message
        {
            add { AddEventListener(RtcEventNames.Message, value, false); }
            remove { RemoveEventListener(RtcEventNames.Message, value, false); }
        }

        /// <summary>
        /// The event that is raised when the channel is about to close.
        /// </summary>
        [DomName("onclosing")]
        public event DomEventHandler Closing
        {
            add { AddEventListener(RtcEventNames.Closing, value, false); }
            remove { RemoveEventListener(RtcEventNames.Closing, value, false); }
        }

        /// <summary>
        /// The event that is raised when the channel closed.
        /// </summary>
        [DomName("onclose")]
        public event DomEventHandler Closed
        {
            add { AddEventListener(RtcEventNames.Close, value, false); }
            remove { RemoveEventListener(RtcEventNames.Close, value, false); }
        }

        /// <summary>
        /// The event that is raised when an error occurred.
        /// </summary>
        [DomName("onerror")]
        public event DomEventHandler Error
        {
            add { AddEventListener(RtcEventNames.Error, value, false); }
            remove { RemoveEventListener(RtcEventNames.Error, value, false); }
        }

        /// <summary>
        /// The event that is raised when the amount of buffered data drops
        /// to or below the threshold.
        /// </summary>
        [DomName("onbufferedamountlow")]
        public event DomEventHandler BufferedAmountLow
        {
            add { AddEventListener(RtcEventNames.BufferedAmountLow, value, false); }
            remove { RemoveEventListener(RtcEventNames.BufferedAmountLow, value, false); }
        }

        /// <summary>
        /// Sends text data.
        /// </summary>
        [DomName("send")]
        public void Send(String data)
        {
            // A null string is sent as an empty message rather than rejected.
            SendCore(data ?? String.Empty);
        }

        /// <summary>
        /// Sends binary data.
        /// </summary>
        [DomName("send")]
        public void Send(Byte[] data)
        {
            // The array is cloned, so changes the caller makes after send returns do not affect
            // the queued data. A null array sends zero bytes.
            SendCore((data ?? Array.Empty<Byte>()).Clone());
        }

        /// <summary>
        /// Closes the channel.
        /// </summary>
        [DomName("close")]
        public void Close()
        {
            // Close is idempotent. A second call, or a call after Finish, does nothing and does
            // not notify the peer again.
            if (_readyState == RtcDataChannelState.Closing || _readyState == RtcDataChannelState.Closed)
            {
                return;
            }

            _readyState = RtcDataChannelState.Closing;
            // The channel stays in Closing until Finish runs, and only Finish raises the closing
            // and close events.
            _connection.Peer?.CloseDataChannel(this);
        }

        /// <summary>
        /// Assigns the negotiated id and opens the channel. This is ignored unless the channel is
        /// still Connecting, so a repeated open neither changes the id nor raises open twice.
        /// </summary>
        internal void Open(UInt16 id)
        {
            if (_readyState == RtcDataChannelState.Connecting)
            {
                Id = id;
                _readyState = RtcDataChannelState.Open;
                // The open event is dispatched before queued messages are flushed, so handlers see
                // open before any message. The state is already Open, so Receive dispatches
                // instead of queueing again.
                Dispatch(new Event(RtcEventNames.Open));
                DeliverEarlyMessages();
            }
        }

        /// <summary>
        /// Moves the channel to Open without an open event, an id, or flushing the queue. Messages
        /// queued before this stay queued until DeliverEarlyMessages runs.
        /// </summary>
        internal void Announce()
        {
            if (_readyState == RtcDataChannelState.Connecting)
            {
                _readyState = RtcDataChannelState.Open;
            }
        }

        /// <summary>
        /// Data arriving while Connecting is queued, and data arriving while Open is dispatched. In
        /// Closing or Closed it is dropped.
        /// </summary>
        internal void Receive(Object data)
        {
            if (_readyState == RtcDataChannelState.Connecting)
            {
                _early.Enqueue(data);
            }
            else if (_readyState == RtcDataChannelState.Open)
            {
                Dispatch(new MessageEvent(RtcEventNames.Message, false, false, data, String.Empty, String.Empty, null, Array.Empty<IMessagePort>()));
            }
        }

        /// <summary>
        /// This loop only drains the queue if the channel is Open. While Connecting, each dequeued
        /// item is enqueued again, so the loop never ends.
        /// </summary>
        internal void DeliverEarlyMessages()
        {
            while (_early.Count > 0)
            {
                Receive(_early.Dequeue());
            }
        }

        /// <summary>
        /// Completes a close. If the page did not start it, a closing event is raised first.
        /// Running it again after Closed does nothing.
        /// </summary>
        internal void Finish()
        {
            if (_readyState == RtcDataChannelState.Closed)
            {
                return;
            }

            if (_readyState != RtcDataChannelState.Closing)
            {
                _readyState = RtcDataChannelState.Closing;
                Dispatch(new Event(RtcEventNames.Closing));
            }

            _readyState = RtcDataChannelState.Closed;
            Dispatch(new Event(RtcEventNames.Close));
        }

        /// <summary>
        /// Closes without any events and discards queued early messages.
        /// </summary>
        internal void CloseSilently()
        {
            _early.Clear();
            _readyState = RtcDataChannelState.Closed;
        }

        private void SendCore(Object data)
        {
            // Sending is allowed only while Open. Any other state throws InvalidState.
            if (_readyState != RtcDataChannelState.Open)
            {
                throw new DomException(DomError.InvalidState);
            }

            _connection.Peer?.Send(this, data);
        }
    }
}
