/*
 * Simulates WebRTC peer connections between peers in the same process, with no sockets. Each peer
 * derives its ICE username fragment, password, port and fingerprint from its numeric id and
 * restart generation, and peers find each other through the platform's shared map from username
 * fragment to peer. Setting descriptions registers the local fragment and resolves the remote
 * peer; a matching loopback candidate then lets ICE connect. Once both sides are connected to each
 * other, their data channels are paired. All state is changed under one platform-wide lock, and
 * host callbacks are queued as actions that run in order after the lock is released.
 */
using AngleSharp.Dom;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace AngleSharp.Io.WebRtc
{
    /// <summary>
    /// A deterministic same-process RTC platform.
    /// </summary>
    public sealed class LoopbackRtcPlatform : IRtcPlatform
    {
        #region Fields

        /// <summary>
        /// Shared by every peer of this platform; peer methods take it even when they change the
        /// other peer's fields.
        /// </summary>
        readonly Object _sync = new();
        /// <summary>
        /// Maps each username fragment set in a local description to its peer, so Resolve can find
        /// the peer behind a remote fragment. A peer keeps older fragments here after a restart
        /// until Dispose removes them all.
        /// </summary>
        readonly Dictionary<String, Peer> _peers = new(StringComparer.Ordinal);
        Int32 _lastId;

        #endregion

        #region Methods

        public IRtcPeer CreatePeer(IRtcPeerHost host, RtcConfiguration configuration)
        {
            if (host == null)
            {
                throw new ArgumentNullException(nameof(host));
            }

            // Interlocked gives each peer a distinct id without the lock; the first peer gets 1.
            var id = Interlocked.Increment(ref _lastId);
            return new Peer(this, host, configuration ?? new RtcConfiguration(), id);
        }

        #endregion

        #region Peer

        /// <summary>
        /// One side of a loopback connection; it only ever pairs with another Peer of the same
        /// platform.
        /// </summary>
        sealed class Peer : IRtcPeer
        {
            readonly LoopbackRtcPlatform _platform;
            readonly IRtcPeerHost _host;
            readonly Int32 _id;
            readonly List<RtcDataChannel> _channels = new();
            /// <summary>
            /// Stream id per channel. Entries are not removed on close, so AllocateId keeps
            /// treating those ids as taken.
            /// </summary>
            readonly Dictionary<RtcDataChannel, UInt16> _ids = new();
            /// <summary>
            /// Pairs a local channel with the remote peer's channel; Link always writes both
            /// directions so either side can follow the pair.
            /// </summary>
            readonly Dictionary<RtcDataChannel, (Peer Peer, RtcDataChannel Channel)> _links = new();
            Boolean _relayOnly;
            Int32 _generation;
            Int32 _version;
            String _localUfrag;
            String _gatheredUfrag;
            Boolean _localHasApplication;
            /// <summary>
            /// Snapshot fields written by MarkStable when an answer is applied and restored by
            /// RollbackAsync.
            /// </summary>
            Boolean _stableLocalHasApplication;
            Boolean _isClient;
            String _remoteUfrag;
            String _stableRemoteUfrag;
            /// <summary>
            /// Remote fragment that already caused a generation bump in CreateAnswerAsync, so a
            /// repeated answer to the same restarted offer does not bump again.
            /// </summary>
            String _restartedFor;
            Peer _remotePeer;
            Peer _stableRemotePeer;
            /// <summary>
            /// Set once a matching remote candidate arrives; cleared whenever the remote fragment
            /// changes.
            /// </summary>
            Boolean _remoteCandidate;
            /// <summary>
            /// _connected means ICE was reported connected on this side; _sctp means channels of
            /// this pair were opened.
            /// </summary>
            Boolean _connected;
            Boolean _sctp;
            Boolean _closed;

            public Peer(LoopbackRtcPlatform platform, IRtcPeerHost host, RtcConfiguration configuration, Int32 id)
            {
                _platform = platform;
                _host = host;
                _id = id;
                _relayOnly = configuration.IceTransportPolicy == RtcIceTransportPolicy.Relay;
            }

            /// <summary>
            /// Id 1 gives port 50001; the value repeats every 10000 ids.
            /// </summary>
            UInt16 Port => (UInt16)(50000 + (_id % 10000));

            /// <summary>
            /// Id 1 at generation 0 gives "lb000100"; an ICE restart raises the generation and so
            /// yields a new fragment.
            /// </summary>
            String Ufrag => $"lb{_id:x4}{_generation:x2}";

            String Password => $"loopbackpwd{_id:x6}{_generation:x6}";

            #region IRtcPeer

            public Task<String> CreateOfferAsync(RtcSdpRequest request)
            {
                lock (_platform._sync)
                {
                    // A restart bumps the generation before the SDP is built, so the offer carries
                    // a fresh fragment and password.
                    if (request.IceRestart)
                    {
                        _generation++;
                    }

                    // Once either current description holds an application section, later offers
                    // keep it even if no channel is requested.
                    var application = request.HasDataChannels || HasApplication(request.LocalDescription) || HasApplication(request.RemoteDescription);
                    return Task.FromResult(BuildSdp("actpass", application));
                }
            }

            public Task<String> CreateAnswerAsync(RtcSdpRequest request)
            {
                lock (_platform._sync)
                {
                    // Null when the remote SDP has no fragment line or no remote description is
                    // given.
                    var remote = GetAttribute(request.RemoteDescription?.Sdp ?? string.Empty, "a=ice-ufrag:");
                    // A different fragment after a stable negotiation means the remote side
                    // restarted, so the answer gets fresh credentials too. Before the first stable
                    // state no bump happens.
                    if (_stableRemoteUfrag != null && remote != _stableRemoteUfrag && remote != _restartedFor)
                    {
                        _restartedFor = remote;
                        _generation++;
                    }

                    // The answer is always "active", which marks the answerer as the client when
                    // it applies it locally.
                    return Task.FromResult(BuildSdp("active", HasApplication(request.RemoteDescription)));
                }
            }

            public Task SetLocalDescriptionAsync(RtcSessionDescription description)
            {
                // Host callbacks are queued and run only after the lock is released and all state
                // is updated.
                var effects = new List<Action>();
                lock (_platform._sync)
                {
                    var sdp = description.Sdp;
                    var ufrag = GetAttribute(sdp, "a=ice-ufrag:");
                    _localHasApplication = HasApplication(description);
                    // AllocateId uses this to give the client even stream ids and the other side
                    // odd ones.
                    _isClient = sdp.IndexOf("a=setup:active", StringComparison.Ordinal) >= 0;
                    if (ufrag != null)
                    {
                        _localUfrag = ufrag;
                        // The last peer to set a fragment owns it.
                        _platform._peers[ufrag] = this;
                    }

                    if (description.Type == RtcSdpType.Answer)
                    {
                        // Applying an answer locally ends the negotiation, so the current state
                        // becomes the rollback point.
                        MarkStable();
                    }

                    // Gathering runs once per distinct local fragment; re-applying the same
                    // description does not gather again, while a restart does.
                    if (_localHasApplication && ufrag != null && _gatheredUfrag != ufrag)
                    {
                        _gatheredUfrag = ufrag;
                        Gather(ufrag, effects);
                    }

                    TryConnect(effects);
                }

                Run(effects);
                return Task.CompletedTask;
            }

            public Task SetRemoteDescriptionAsync(RtcSessionDescription description)
            {
                // Text that does not start like SDP is rejected before any state changes.
                if (!description.Sdp.StartsWith("v=0", StringComparison.Ordinal))
                {
                    throw new DomException(DomError.Syntax);
                }

                var effects = new List<Action>();
                lock (_platform._sync)
                {
                    var ufrag = GetAttribute(description.Sdp, "a=ice-ufrag:");
                    // A new remote fragment voids the earlier candidate, so a fresh matching
                    // candidate is needed before connecting.
                    if (ufrag != _remoteUfrag)
                    {
                        _remoteUfrag = ufrag;
                        _remoteCandidate = false;
                    }

                    // Null if the other peer has not yet set its local description;
                    // AddIceCandidateAsync and TryConnect retry the lookup.
                    _remotePeer = Resolve();
                    if (description.Type == RtcSdpType.Answer)
                    {
                        MarkStable();
                    }

                    TryConnect(effects);
                }

                Run(effects);
                return Task.CompletedTask;
            }

            /// <summary>
            /// Restores the fields saved by MarkStable; local fragment, generation and
            /// registrations are left as they are.
            /// </summary>
            public Task RollbackAsync()
            {
                lock (_platform._sync)
                {
                    _localHasApplication = _stableLocalHasApplication;
                    _remoteUfrag = _stableRemoteUfrag;
                    _remotePeer = _stableRemotePeer;
                }

                return Task.CompletedTask;
            }

            public Task AddIceCandidateAsync(RtcIceCandidate candidate)
            {
                var effects = new List<Action>();
                lock (_platform._sync)
                {
                    // A null candidate, as sent at end of gathering, is ignored.
                    if (candidate != null)
                    {
                        _remotePeer ??= Resolve();
                        var peer = _remotePeer;
                        if (peer != null
                            && candidate.Address == "127.0.0.1"
                            && candidate.Port == peer.Port
                            && (candidate.UsernameFragment == null || candidate.UsernameFragment == _remoteUfrag))
                        {
                            _remoteCandidate = true;
                            TryConnect(effects);
                        }
                    }
                }

                Run(effects);
                return Task.CompletedTask;
            }

            public void SetConfiguration(RtcConfiguration configuration)
            {
                lock (_platform._sync)
                {
                    // A null configuration clears relay-only; the setting only affects later
                    // gathering.
                    _relayOnly = configuration?.IceTransportPolicy == RtcIceTransportPolicy.Relay;
                }
            }

            public void CreateDataChannel(RtcDataChannel channel)
            {
                var effects = new List<Action>();
                lock (_platform._sync)
                {
                    // The channel is always recorded; if SCTP is already up it opens now,
                    // otherwise OpenChannels opens it when TryConnect brings SCTP up.
                    _channels.Add(channel);
                    if (_sctp && _remotePeer != null)
                    {
                        OpenChannel(this, _remotePeer, channel, effects);
                    }
                }

                Run(effects);
            }

            public void Send(RtcDataChannel channel, object data)
            {
                var effects = new List<Action>();
                lock (_platform._sync)
                {
                    // Data on an unlinked channel is dropped; linked data reaches the remote host
                    // as a message on the remote channel object.
                    if (_links.TryGetValue(channel, out var link))
                    {
                        var host = link.Peer._host;
                        effects.Add(() => host.ReceiveMessage(link.Channel, data));
                    }
                }

                Run(effects);
            }

            public void CloseDataChannel(RtcDataChannel channel)
            {
                var effects = new List<Action>();
                lock (_platform._sync)
                {
                    var host = _host;
                    // The local host is told to close even when the channel was never linked; a
                    // linked partner is closed as well and both link entries are removed.
                    effects.Add(() => host.CloseDataChannel(channel));
                    if (_links.TryGetValue(channel, out var link))
                    {
                        var remoteHost = link.Peer._host;
                        effects.Add(() => remoteHost.CloseDataChannel(link.Channel));
                        link.Peer._links.Remove(link.Channel);
                        _links.Remove(channel);
                    }
                }

                Run(effects);
            }

            public void Dispose()
            {
                var effects = new List<Action>();
                lock (_platform._sync)
                {
                    // Repeated calls do nothing.
                    if (_closed)
                    {
                        return;
                    }

                    _closed = true;
                    // Removes every fragment this peer registered, so Resolve can no longer return
                    // it.
                    foreach (var id in _platform._peers.Where(m => m.Value == this).Select(m => m.Key).ToArray())
                    {
                        _platform._peers.Remove(id);
                    }

                    var remote = _remotePeer;
                    // The remote side hears of the disconnect only if it is connected to this
                    // peer; its SCTP flag is cleared, its connected flag is not.
                    if (remote != null && !remote._closed && remote._remotePeer == this && remote._connected)
                    {
                        var remoteHost = remote._host;
                        remote._sctp = false;
                        effects.Add(() => remoteHost.SetIceConnectionState(RtcIceConnectionState.Disconnected));
                    }

                    // Each linked remote channel is closed on its own host and its back link
                    // removed; the local host gets no close calls here.
                    foreach (var link in _links.Values)
                    {
                        var linkedHost = link.Peer._host;
                        effects.Add(() => linkedHost.CloseDataChannel(link.Channel));
                        link.Peer._links.Remove(link.Channel);
                    }

                    _links.Clear();
                }

                Run(effects);
            }

            #endregion

            #region Connection

            void MarkStable()
            {
                _stableLocalHasApplication = _localHasApplication;
                _stableRemoteUfrag = _remoteUfrag;
                _stableRemotePeer = _remotePeer;
            }

            Peer Resolve() => _remoteUfrag != null && _platform._peers.TryGetValue(_remoteUfrag, out var peer) && peer != this && !peer._closed ? peer : null;

            /// <summary>
            /// Host and relay policy are copied to locals so the queued actions use the values from
            /// gathering time. Under relay-only no loopback candidate is offered, yet gathering
            /// still completes and ends with a null candidate.
            /// </summary>
            void Gather(String ufrag, List<Action> effects)
            {
                var host = _host;
                var relayOnly = _relayOnly;
                var candidate = new RtcIceCandidateInit
                {
                    Candidate = string.Format(CultureInfo.InvariantCulture, "candidate:1 1 udp 2122260223 127.0.0.1 {0} typ host generation 0 ufrag {1}", Port, ufrag),
                    SdpMid = "0",
                    SdpMLineIndex = 0,
                    UsernameFragment = ufrag,
                };
                effects.Add(() => host.SetIceGatheringState(RtcIceGatheringState.Gathering));
                if (!relayOnly)
                {
                    effects.Add(() => host.AddLocalCandidate(candidate));
                }

                effects.Add(() => host.SetIceGatheringState(RtcIceGatheringState.Complete));
                effects.Add(() => host.AddLocalCandidate(null));
            }

            /// <summary>
            /// Runs in two stages. ICE connects once the local description has an application
            /// section, gathering has run, the remote peer is resolved and its candidate was seen,
            /// reporting Checking then Connected. SCTP then comes up when both peers are connected
            /// and point at each other, so whichever side finishes second opens the channels of
            /// both sides.
            /// </summary>
            void TryConnect(List<Action> effects)
            {
                if (_closed)
                {
                    return;
                }

                if (!_connected)
                {
                    _remotePeer ??= Resolve();
                    if (!_localHasApplication || _gatheredUfrag == null || _remotePeer == null || !_remoteCandidate)
                    {
                        return;
                    }

                    var host = _host;
                    _connected = true;
                    effects.Add(() => host.SetIceConnectionState(RtcIceConnectionState.Checking));
                    effects.Add(() => host.SetIceConnectionState(RtcIceConnectionState.Connected));
                }

                var remote = _remotePeer;
                if (!_sctp && remote != null && remote._connected && remote._remotePeer == this && !remote._closed)
                {
                    // Both flags are set together so the other peer does not open the same
                    // channels again.
                    _sctp = true;
                    remote._sctp = true;
                    OpenChannels(this, remote, effects);
                    OpenChannels(remote, this, effects);
                }
            }

            static void OpenChannels(Peer source, Peer target, List<Action> effects)
            {
                // Already linked channels are skipped, including counterparts the first pass just
                // created on this side.
                foreach (var channel in source._channels.ToArray())
                {
                    if (!source._links.ContainsKey(channel))
                    {
                        OpenChannel(source, target, channel, effects);
                    }
                }
            }

            static void OpenChannel(Peer source, Peer target, RtcDataChannel channel, List<Action> effects)
            {
                // Channels that are no longer connecting, for example closed ones, are not opened.
                if (channel.ReadyState != RtcDataChannelState.Connecting)
                {
                    return;
                }

                var sourceHost = source._host;
                var targetHost = target._host;
                // A negotiated channel pairs with an unlinked, still connecting negotiated channel
                // on the other side that has the same id. If none exists yet, the id is recorded
                // and the channel waits until the other side creates its match, whose OpenChannel
                // then finds this one.
                if (channel.Negotiated)
                {
                    var id = channel.Id.Value;
                    var other = target._channels.FirstOrDefault(m => m.Negotiated && m.Id == id && !target._links.ContainsKey(m) && m.ReadyState == RtcDataChannelState.Connecting);
                    source._ids[channel] = id;
                    if (other != null)
                    {
                        target._ids[other] = id;
                        Link(source, channel, target, other);
                        effects.Add(() => sourceHost.OpenDataChannel(channel, id));
                        effects.Add(() => targetHost.OpenDataChannel(other, id));
                        return;
                    }
                }
                else
                {
                    // Otherwise the other host creates a counterpart with the same options and a
                    // newly allocated id; it is announced before the source channel is reported
                    // open.
                    var id = AllocateId(source, target);
                    var remote = targetHost.CreateRemoteDataChannel(channel.Label, new RtcDataChannelInit
                    {
                        Ordered = channel.Ordered,
                        MaxPacketLifeTime = channel.MaxPacketLifeTime,
                        MaxRetransmits = channel.MaxRetransmits,
                        Protocol = channel.Protocol,
                        Negotiated = false,
                        Id = id,
                    });
                    source._ids[channel] = id;
                    target._channels.Add(remote);
                    target._ids[remote] = id;
                    Link(source, channel, target, remote);
                    effects.Add(() => targetHost.AnnounceDataChannel(remote));
                    effects.Add(() => sourceHost.OpenDataChannel(channel, id));
                }
            }

            static UInt16 AllocateId(Peer source, Peer target)
            {
                // The client starts at 0 and the other side at 1, stepping by 2 past ids used on
                // either peer; a client with 0 and 2 taken gets 4.
                var id = source._isClient ? 0 : 1;
                while (source._ids.ContainsValue((UInt16)id) || target._ids.ContainsValue((UInt16)id))
                {
                    id += 2;
                }

                return (UInt16)id;
            }

            static void Link(Peer source, RtcDataChannel channel, Peer target, RtcDataChannel other)
            {
                source._links[channel] = (target, other);
                target._links[other] = (source, channel);
            }

            #endregion

            /// <summary>
            /// The session id is 4000000000000000000 plus the peer id, and the version rises on
            /// every build, so each new SDP has a higher origin version. Fingerprint byte i is
            /// (id*31 + i*7) &amp; 0xff; for id 1 it starts "1F:26".
            /// </summary>
            String BuildSdp(String setup, Boolean hasApplication)
            {
                var session = (4000000000000000000L + _id).ToString(CultureInfo.InvariantCulture);
                var fingerprint = string.Join(":", Enumerable.Range(0, 32).Select(i => ((_id * 31) + (i * 7) & 0xff).ToString("X2", CultureInfo.InvariantCulture)));
                var sdp = new StringBuilder();
                _version++;
                sdp.Append("v=0\r\n");
                sdp.Append("o=- ").Append(session).Append(' ').Append(_version.ToString(CultureInfo.InvariantCulture)).Append(" IN IP4 127.0.0.1\r\n");
                sdp.Append("s=-\r\n");
                sdp.Append("t=0 0\r\n");
                // Without an application section the SDP has no fragment, so setting it locally
                // registers nothing and starts no gathering.
                if (hasApplication)
                {
                    sdp.Append("a=group:BUNDLE 0\r\n");
                }

                sdp.Append("a=ice-options:trickle\r\n");
                sdp.Append("a=msid-semantic: WMS\r\n");
                if (hasApplication)
                {
                    sdp.Append("m=application 9 UDP/DTLS/SCTP webrtc-datachannel\r\n");
                    sdp.Append("c=IN IP4 0.0.0.0\r\n");
                    sdp.Append("a=ice-ufrag:").Append(Ufrag).Append("\r\n");
                    sdp.Append("a=ice-pwd:").Append(Password).Append("\r\n");
                    sdp.Append("a=fingerprint:sha-256 ").Append(fingerprint).Append("\r\n");
                    sdp.Append("a=setup:").Append(setup).Append("\r\n");
                    sdp.Append("a=mid:0\r\n");
                    sdp.Append("a=sctp-port:5000\r\n");
                    sdp.Append("a=max-message-size:262144\r\n");
                }

                return sdp.ToString();
            }

            /// <summary>
            /// A null description gives a null comparison, which counts as false.
            /// </summary>
            static Boolean HasApplication(RtcSessionDescription description) => description?.Sdp.IndexOf("m=application", StringComparison.Ordinal) >= 0;

            /// <summary>
            /// Returns the rest of the first line that starts with the prefix, with any trailing
            /// carriage return removed, or null if no line matches.
            /// </summary>
            static String GetAttribute(String sdp, String prefix)
            {
                foreach (var line in sdp.Split('\n'))
                {
                    var value = line.TrimEnd('\r');
                    if (value.StartsWith(prefix, StringComparison.Ordinal))
                    {
                        return value[prefix.Length..];
                    }
                }

                return null;
            }

            /// <summary>
            /// Actions run in the order they were queued, which keeps state callbacks such as
            /// Checking before Connected.
            /// </summary>
            static void Run(List<Action> effects)
            {
                foreach (var effect in effects)
                {
                    effect();
                }
            }
        }

        #endregion
    }
}
