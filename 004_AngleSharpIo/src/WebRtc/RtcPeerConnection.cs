/*
 * Models a peer connection as the DOM sees it, while an IRtcPeer created from the IRtcPlatform
 * service does the negotiation and transport, with this object serving as its IRtcPeerHost. Script
 * calls flow down: offers, answers, descriptions, candidates and new channels go to the peer,
 * after this side checks the signaling state. Pending and current descriptions are updated only
 * once the peer has accepted. The peer calls back through the explicit IRtcPeerHost members to
 * report candidates, state changes, remote channels and messages, and these become dispatched
 * events. Close clears Peer, after which every member that goes through GetPeer throws
 * InvalidState.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AngleSharp.Attributes;
using AngleSharp.Browser;
using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using AngleSharp.Io.Dom;

namespace AngleSharp.Io.WebRtc
{
    /// <summary>
    /// A connection to a remote peer. The peer of the IRtcPlatform among the services of the
    /// window's browsing context does the work; this side keeps the descriptions, the states and
    /// the data channels, and raises the events.
    /// </summary>
    [DomName("RTCPeerConnection")]
    [DomExposed("Window")]
    public sealed class RtcPeerConnection : EventTarget, IRtcPeerHost
    {
        /// <summary>
        /// Holds both locally created channels and channels announced by the remote side. Its count
        /// decides whether negotiationneeded fires and whether an SDP request reports data
        /// channels.
        /// </summary>
        private readonly List<RtcDataChannel> _channels = new();
        /// <summary>
        /// Null when the browsing context offers no event loop; channels then open synchronously in
        /// OpenDataChannel.
        /// </summary>
        private readonly IEventLoop? _loop;
        /// <summary>
        /// Replaced only by a clone that has passed Validate; GetConfiguration hands out a further
        /// clone.
        /// </summary>
        private RtcConfiguration _configuration;

        /// <summary>
        /// Creates a connection with the peer of the platform of the window's browsing context.
        /// </summary>
        /// <param name="window">The window that owns the connection.</param>
        /// <param name="configuration">The optional configuration.</param>
        [DomConstructor]
        public RtcPeerConnection(IWindow window, RtcConfiguration? configuration = null)
        {
            // Throws NotSupported when there is no document, context or platform service, so a
            // connection never exists without a peer.
            var platform = window.Document?.Context?.GetService<IRtcPlatform>() ?? throw new DomException(DomError.NotSupported);
            _loop = window.Document?.Context?.GetService<IEventLoop>();
            // The clone, not the caller's argument, is validated, stored and handed to the peer.
            _configuration = (configuration ?? new RtcConfiguration()).Clone();
            _configuration.Validate();
            // The peer receives this object as its host; its callbacks arrive through the explicit
            // IRtcPeerHost members below.
            Peer = platform.CreatePeer(this, _configuration);
        }

        /// <summary>
        /// Gets the peer of the platform, or null once the connection is closed.
        /// </summary>
        internal IRtcPeer? Peer { get; private set; }

        /// <inheritdoc />
        public IReadOnlyList<RtcDataChannel> DataChannels => _channels;

        /// <summary>
        /// Pending wins over current. For example, after setLocalDescription with an offer from
        /// stable, this returns the offer while currentLocalDescription keeps the earlier one.
        /// </summary>
        [DomName("localDescription")]
        public RtcSessionDescription? LocalDescription => PendingLocalDescription ?? CurrentLocalDescription;

        [DomName("currentLocalDescription")]
        public RtcSessionDescription? CurrentLocalDescription { get; private set; }

        [DomName("pendingLocalDescription")]
        public RtcSessionDescription? PendingLocalDescription { get; private set; }

        [DomName("remoteDescription")]
        public RtcSessionDescription? RemoteDescription => PendingRemoteDescription ?? CurrentRemoteDescription;

        [DomName("currentRemoteDescription")]
        public RtcSessionDescription? CurrentRemoteDescription { get; private set; }

        [DomName("pendingRemoteDescription")]
        public RtcSessionDescription? PendingRemoteDescription { get; private set; }

        /// <summary>
        /// Starts at Stable, the enum's first value. It changes through SetSignalingState, except
        /// in Close, which sets it directly.
        /// </summary>
        [DomName("signalingState")]
        public RtcSignalingState SignalingState { get; private set; }

        [DomName("iceGatheringState")]
        public RtcIceGatheringState IceGatheringState { get; private set; }

        [DomName("iceConnectionState")]
        public RtcIceConnectionState IceConnectionState { get; private set; }

        /// <summary>
        /// Derived from the ICE connection state in SetIceConnectionState; Close sets it to Closed
        /// without an event.
        /// </summary>
        [DomName("connectionState")]
        public RtcPeerConnectionState ConnectionState { get; private set; }

        /// <summary>
        /// Each on-event here and the six below adds or removes a non-capturing listener for the
        /// matching RtcEventNames entry.
        /// </summary>
        [DomName("onnegotiationneeded")]
        public event DomEventHandler NegotiationNeeded
        {
            add { AddEventListener(RtcEventNames.NegotiationNeeded, value, false); }
            remove { RemoveEventListener(RtcEventNames.NegotiationNeeded, value, false); }
        }

        [DomName("onicecandidate")]
        public event DomEventHandler IceCandidate
        {
            add { AddEventListener(RtcEventNames.IceCandidate, value, false); }
            remove { RemoveEventListener(RtcEventNames.IceCandidate, value, false); }
        }

        [DomName("onsignalingstatechange")]
        public event DomEventHandler SignalingStateChanged
        {
            add { AddEventListener(RtcEventNames.SignalingStateChange, value, false); }
            remove { RemoveEventListener(RtcEventNames.SignalingStateChange, value, false); }
        }

        [DomName("onicegatheringstatechange")]
        public event DomEventHandler IceGatheringStateChanged
        {
            add { AddEventListener(RtcEventNames.IceGatheringStateChange, value, false); }
            remove { RemoveEventListener(RtcEventNames.IceGatheringStateChange, value, false); }
        }

        [DomName("oniceconnectionstatechange")]
        public event DomEventHandler IceConnectionStateChanged
        {
            add { AddEventListener(RtcEventNames.IceConnectionStateChange, value, false); }
            remove { RemoveEventListener(RtcEventNames.IceConnectionStateChange, value, false); }
        }

        [DomName("onconnectionstatechange")]
        public event DomEventHandler ConnectionStateChanged
        {
            add { AddEventListener(RtcEventNames.ConnectionStateChange, value, false); }
            remove { RemoveEventListener(RtcEventNames.ConnectionStateChange, value, false); }
        }

        [DomName("ondatachannel")]
        public event DomEventHandler DataChannel
        {
            add { AddEventListener(RtcEventNames.DataChannel, value, false); }
            remove { RemoveEventListener(RtcEventNames.DataChannel, value, false); }
        }

        /// <summary>
        /// Creates an offer from the peer.
        /// </summary>
        [DomName("createOffer")]
        public async Task<RtcSessionDescriptionInit> CreateOffer(RtcOfferOptions? options = null)
        {
            // An offer can be requested in any signaling state; GetPeer fails only after Close.
            var sdp = await GetPeer().CreateOfferAsync(CreateRequest(options?.IceRestart ?? false)).ConfigureAwait(false);
            return new RtcSessionDescriptionInit { Type = RtcSdpType.Offer, Sdp = sdp };
        }

        /// <summary>
        /// Creates an answer to the remote offer from the peer.
        /// </summary>
        [DomName("createAnswer")]
        public async Task<RtcSessionDescriptionInit> CreateAnswer(RtcAnswerOptions? options = null)
        {
            // An answer needs a remote offer in hand: either have-remote-offer, or
            // have-local-pranswer when a provisional answer was already given.
            if (SignalingState != RtcSignalingState.HaveRemoteOffer && SignalingState != RtcSignalingState.HaveLocalPranswer)
            {
                throw new DomException(DomError.InvalidState);
            }

            var sdp = await GetPeer().CreateAnswerAsync(CreateRequest(false)).ConfigureAwait(false);
            return new RtcSessionDescriptionInit { Type = RtcSdpType.Answer, Sdp = sdp };
        }

        [DomName("setLocalDescription")]
        public Task SetLocalDescription(RtcSessionDescriptionInit description) => SetDescriptionAsync(description, true);

        [DomName("setRemoteDescription")]
        public Task SetRemoteDescription(RtcSessionDescriptionInit description) => SetDescriptionAsync(description, false);

        /// <summary>
        /// Hands a candidate of the remote peer to the peer; a null or empty one ends the
        /// remote candidates. A remote description must be set first.
        /// </summary>
        [DomName("addIceCandidate")]
        public async Task AddIceCandidate(RtcIceCandidateInit? candidate = null)
        {
            // Checked first, so a closed connection fails before the remote description is looked
            // at.
            var peer = GetPeer();

            if (RemoteDescription is null)
            {
                throw new DomException(DomError.InvalidState);
            }

            // An absent or empty candidate string reaches the peer as null, the signal that remote
            // candidates have ended.
            await peer.AddIceCandidateAsync(String.IsNullOrEmpty(candidate?.Candidate) ? null! : new RtcIceCandidate(candidate)).ConfigureAwait(false);
        }

        [DomName("getConfiguration")]
        public RtcConfiguration GetConfiguration() => _configuration.Clone();

        [DomName("setConfiguration")]
        public void SetConfiguration(RtcConfiguration configuration)
        {
            // The stored and peer configurations change only after Validate passes, so a rejected
            // configuration leaves both as they were.
            var peer = GetPeer();
            var copy = configuration.Clone();
            copy.Validate();
            _configuration = copy;
            peer.SetConfiguration(copy);
        }

        /// <summary>
        /// Creates a data channel, which opens once the connection is up. The first channel
        /// raises negotiationneeded.
        /// </summary>
        [DomName("createDataChannel")]
        public RtcDataChannel CreateDataChannel(String label, RtcDataChannelInit? options = null)
        {
            var peer = GetPeer();
            options ??= new RtcDataChannelInit();

            // A negotiated channel is agreed outside this connection and so needs an explicit id;
            // other channels receive theirs later through OpenDataChannel.
            if (options.Negotiated && options.Id is null)
            {
                throw new ArgumentException("A negotiated channel needs an id.", nameof(options));
            }

            var channel = new RtcDataChannel(this, label, options);
            // Listed before the peer sees the channel, so a callback made during
            // peer.CreateDataChannel already finds it here.
            _channels.Add(channel);
            peer.CreateDataChannel(channel);

            // Only the first channel ever listed fires negotiationneeded, and it fires
            // synchronously. Remote channels and closed ones also count, so once any channel
            // exists, a new local one fires nothing.
            if (_channels.Count == 1)
            {
                Dispatch(new Event(RtcEventNames.NegotiationNeeded));
            }

            return channel;
        }

        /// <summary>
        /// Closes the connection and its data channels here without events; the remote side
        /// sees its channels close.
        /// </summary>
        [DomName("close")]
        public void Close()
        {
            var peer = Peer;

            if (peer is not null)
            {
                // Peer is cleared before disposing, so callbacks made during disposal see a closed
                // connection; for example, SetIceConnectionState returns early.
                Peer = null;
                SignalingState = RtcSignalingState.Closed;
                IceConnectionState = RtcIceConnectionState.Closed;
                ConnectionState = RtcPeerConnectionState.Closed;
                // States are assigned directly rather than through SetSignalingState, so no
                // state-change events fire on close.
                _channels.ForEach(m => m.CloseSilently());
                peer.Dispose();
            }
        }

        /// <summary>
        /// A null candidate from the peer becomes an icecandidate event with a null candidate,
        /// which marks the end of local gathering.
        /// </summary>
        void IRtcPeerHost.AddLocalCandidate(RtcIceCandidateInit candidate) =>
            Dispatch(new RtcPeerConnectionIceEvent(RtcEventNames.IceCandidate, candidate is null ? null! : new RtcIceCandidate(candidate)));

        /// <summary>
        /// Fires its event on every call, even when the state is unchanged.
        /// </summary>
        void IRtcPeerHost.SetIceGatheringState(RtcIceGatheringState state)
        {
            IceGatheringState = state;
            Dispatch(new Event(RtcEventNames.IceGatheringStateChange));
        }

        void IRtcPeerHost.SetIceConnectionState(RtcIceConnectionState state)
        {
            // Ignored after Close, so the Closed states set there stay and no events follow.
            if (Peer is null)
            {
                return;
            }

            IceConnectionState = state;
            Dispatch(new Event(RtcEventNames.IceConnectionStateChange));
            // Maps the ICE state onto the overall state; for example, Completed gives Connected.
            // Going from Connected to Completed therefore fires only iceconnectionstatechange,
            // because the overall state stays Connected.
            var connection = state switch
            {
                RtcIceConnectionState.Checking => RtcPeerConnectionState.Connecting,
                RtcIceConnectionState.Connected or RtcIceConnectionState.Completed => RtcPeerConnectionState.Connected,
                RtcIceConnectionState.Failed => RtcPeerConnectionState.Failed,
                RtcIceConnectionState.Disconnected => RtcPeerConnectionState.Disconnected,
                RtcIceConnectionState.Closed => RtcPeerConnectionState.Closed,
                _ => RtcPeerConnectionState.New,
            };

            if (connection != ConnectionState)
            {
                ConnectionState = connection;
                Dispatch(new Event(RtcEventNames.ConnectionStateChange));
            }
        }

        RtcDataChannel IRtcPeerHost.CreateRemoteDataChannel(String label, RtcDataChannelInit options)
        {
            // Remote channels take their id from the remote options and are listed here, but they
            // are not passed to peer.CreateDataChannel.
            var channel = new RtcDataChannel(this, label, options) { Id = options.Id };
            _channels.Add(channel);
            return channel;
        }

        void IRtcPeerHost.AnnounceDataChannel(RtcDataChannel channel)
        {
            // The order is announce, the datachannel event, open, then early messages, so handlers
            // attached in ondatachannel are in place before open and the buffered messages arrive.
            channel.Announce();
            Dispatch(new RtcDataChannelEvent(RtcEventNames.DataChannel, channel));

            // The channel announces itself open after the datachannel event, unless a handler
            // closed it.
            if (channel.ReadyState == RtcDataChannelState.Open)
            {
                channel.Dispatch(new Event(RtcEventNames.Open));
            }

            channel.DeliverEarlyMessages();
        }

        /// <summary>
        /// The channel opens in a task queued on the event loop, so handlers attached after
        /// createDataChannel still see open and the messages; without an event loop it opens at once.
        /// </summary>
        void IRtcPeerHost.OpenDataChannel(RtcDataChannel channel, UInt16 id)
        {
            if (_loop is null)
            {
                channel.Open(id);
            }
            else
            {
                _loop.Enqueue(() => channel.Open(id));
            }
        }

        /// <summary>
        /// Binary data becomes a Blob with an empty type only when binaryType is "blob"; strings
        /// and other data pass through unchanged.
        /// </summary>
        void IRtcPeerHost.ReceiveMessage(RtcDataChannel channel, Object data) =>
            channel.Receive(data is Byte[] bytes && channel.BinaryType == "blob" ? new Blob(bytes, String.Empty) : data);

        void IRtcPeerHost.CloseDataChannel(RtcDataChannel channel) => channel.Finish();

        private IRtcPeer GetPeer() => Peer ?? throw new DomException(DomError.InvalidState);

        /// <summary>
        /// Built fresh for each call, so the peer sees the descriptions and channel count as they
        /// are at that moment.
        /// </summary>
        private RtcSdpRequest CreateRequest(Boolean iceRestart) => new()
        {
            IceRestart = iceRestart,
            HasDataChannels = _channels.Count > 0,
            LocalDescription = LocalDescription,
            RemoteDescription = RemoteDescription,
        };

        /// <summary>
        /// Applies a description as the signaling state allows: an offer is pending until its
        /// answer, which makes both current and the state stable again; a rollback drops the
        /// pending ones.
        /// </summary>
        private async Task SetDescriptionAsync(RtcSessionDescriptionInit init, Boolean local)
        {
            var peer = GetPeer();
            var state = SignalingState;

            // A rollback undoes only this side's own pending offer: a local rollback needs
            // have-local-offer, and a remote rollback needs have-remote-offer.
            if (init.Type == RtcSdpType.Rollback)
            {
                if (state != (local ? RtcSignalingState.HaveLocalOffer : RtcSignalingState.HaveRemoteOffer))
                {
                    throw new DomException(DomError.InvalidState);
                }

                await peer.RollbackAsync().ConfigureAwait(false);
                // Both pending descriptions are dropped whichever side rolled back; the current
                // ones stay.
                PendingLocalDescription = PendingRemoteDescription = null;
                SetSignalingState(RtcSignalingState.Stable);
                return;
            }

            var description = new RtcSessionDescription(init);
            // Only these transitions are allowed. For example, a local answer in have-remote-offer
            // leads to Stable, while any answer in Stable throws InvalidState before the peer is
            // called.
            var next = (description.Type, local) switch
            {
                (RtcSdpType.Offer, true) when state is RtcSignalingState.Stable or RtcSignalingState.HaveLocalOffer => RtcSignalingState.HaveLocalOffer,
                (RtcSdpType.Offer, false) when state is RtcSignalingState.Stable or RtcSignalingState.HaveRemoteOffer => RtcSignalingState.HaveRemoteOffer,
                (RtcSdpType.Pranswer, true) when state is RtcSignalingState.HaveRemoteOffer or RtcSignalingState.HaveLocalPranswer => RtcSignalingState.HaveLocalPranswer,
                (RtcSdpType.Pranswer, false) when state is RtcSignalingState.HaveLocalOffer or RtcSignalingState.HaveRemotePranswer => RtcSignalingState.HaveRemotePranswer,
                (RtcSdpType.Answer, true) when state is RtcSignalingState.HaveRemoteOffer or RtcSignalingState.HaveLocalPranswer => RtcSignalingState.Stable,
                (RtcSdpType.Answer, false) when state is RtcSignalingState.HaveLocalOffer or RtcSignalingState.HaveRemotePranswer => RtcSignalingState.Stable,
                _ => throw new DomException(DomError.InvalidState),
            };

            // The state and descriptions here change only after the peer's call completes; if the
            // call throws, nothing here changes.
            await (local ? peer.SetLocalDescriptionAsync(description) : peer.SetRemoteDescriptionAsync(description)).ConfigureAwait(false);

            if (next != RtcSignalingState.Stable)
            {
                // A non-final step stores the description as pending on its own side only; the
                // other side's pending description stays.
                _ = local ? PendingLocalDescription = description : PendingRemoteDescription = description;
            }
            else
            {
                // On reaching Stable, the description becomes current on its side and the other
                // side's pending one becomes current. For example, a remote answer to a local
                // offer makes the offer currentLocalDescription and the answer
                // currentRemoteDescription.
                CurrentLocalDescription = local ? description : PendingLocalDescription;
                CurrentRemoteDescription = local ? PendingRemoteDescription : description;
                PendingLocalDescription = PendingRemoteDescription = null;
            }

            SetSignalingState(next);
        }

        /// <summary>
        /// Fires signalingstatechange only on a real change, so a second local offer in
        /// have-local-offer fires nothing.
        /// </summary>
        private void SetSignalingState(RtcSignalingState state)
        {
            if (SignalingState != state)
            {
                SignalingState = state;
                Dispatch(new Event(RtcEventNames.SignalingStateChange));
            }
        }
    }
}
