/*
 * Tests RtcPeerConnection on a window built with LoopbackRtcPlatform. The tests cover the offer
 * and answer exchange, ICE candidates, data channels and how a channel opens, the errors for calls
 * out of turn, and channel ids. Connect runs the whole handshake between two peers and returns the
 * offer, the answer and the candidates of b. Show turns message data into text so logs can be
 * compared as strings.
 */
namespace AngleSharp.Io.Tests;

using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using AngleSharp.Io.Dom;
using AngleSharp.Io.PushApi;
using AngleSharp.Io.ServiceWorkerApi;
using AngleSharp.Io.WebRtc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xunit;

public class WebRtcTests
{
    [Fact]
    public async Task TwoPeersExchangeOfferAnswerAndCandidatesThenTextAndBytesOverADataChannelUntilOneCloses()
    {
        var window = new BrowsingContext(new LoopbackRtcPlatform()).Window;
        var (a, b) = (new RtcPeerConnection(window), new RtcPeerConnection(window));
        var log = new List<String>();
        RtcDataChannel? remote = null;
        // Handlers on b's channel are attached inside the DataChannel event, so they are in place
        // before that channel opens; b sends "ho" as soon as it opens.
        b.DataChannel += (_, ev) =>
        {
            remote = ((RtcDataChannelEvent)ev).Channel;
            remote.Opened += (_, _) =>
            {
                log.Add("b:open");
                remote.Send("ho");
            };
            remote.Message += (_, m) => log.Add("b:" + Show(((MessageEvent)m).Data));
            remote.Closed += (_, _) => log.Add("b:close");
        };
        var channel = a.CreateDataChannel("chat");
        channel.Opened += (_, _) => log.Add("a:open");
        channel.Message += (_, m) => log.Add("a:" + Show(((MessageEvent)m).Data));

        // The returned candidates are only the ones of b (toA), so the test can count them.
        var (offer, answer, toA) = await Connect(a, b);
        // Only a's channel gets "blob": bytes arriving at a come as a Blob and log as "a:blob(1)",
        // while b keeps the default and logs bytes as "[1,2]".
        channel.BinaryType = "blob";
        channel.Send("hi");
        channel.Send(new Byte[] { 1, 2 });
        remote!.Send(new Byte[] { 3 });
        // The states are captured before a.Close(), which changes them.
        var connected = (b.SignalingState, b.ConnectionState, b.IceGatheringState);
        a.Close();

        Assert.Equal((RtcSignalingState.Stable, RtcPeerConnectionState.Connected, RtcIceGatheringState.Complete), connected);
        Assert.Equal((answer.Sdp, offer.Sdp), (a.RemoteDescription!.Sdp, b.RemoteDescription!.Sdp));
        Assert.Equal(2, toA.Count);
        // The order shows b opening and sending "ho" before a's open and message are logged, then
        // the text and bytes in the order they were sent, and last b's close caused by a.Close().
        Assert.Equal(new[] { "b:open", "a:open", "a:ho", "b:hi", "b:[1,2]", "a:blob(1)", "b:close" }, log);
        Assert.Equal((RtcDataChannelState.Closed, RtcDataChannelState.Closed, "chat"), (channel.ReadyState, remote.ReadyState, remote.Label));
        // Closing a closes its signaling and leaves b disconnected.
        Assert.Equal((RtcPeerConnectionState.Disconnected, RtcSignalingState.Closed), (b.ConnectionState, a.SignalingState));
    }

    [Fact]
    public async Task DescriptionsOutOfTurnAndCandidatesBeforeARemoteDescriptionThrowInvalidState()
    {
        var window = new BrowsingContext(new LoopbackRtcPlatform()).Window;
        var peer = new RtcPeerConnection(window);
        var offer = await peer.CreateOffer();

        // An answer given to a stable peer with no pending offer, and a candidate given with no
        // remote description, are both rejected with InvalidStateError.
        var answer = await Assert.ThrowsAsync<DomException>(() => peer.SetRemoteDescription(new RtcSessionDescriptionInit { Type = RtcSdpType.Answer, Sdp = offer.Sdp }));
        var candidate = await Assert.ThrowsAsync<DomException>(() => peer.AddIceCandidate(new RtcIceCandidateInit { Candidate = "candidate:1 1 udp 1 127.0.0.1 5 typ host", SdpMid = "0" }));
        // No remote offer has been set, so CreateAnswer also fails.
        await Assert.ThrowsAsync<DomException>(() => peer.CreateAnswer());

        Assert.Equal(("InvalidStateError", "InvalidStateError"), (answer.Name, candidate.Name));
        // None of the failed calls moved the peer out of Stable.
        Assert.Equal(RtcSignalingState.Stable, peer.SignalingState);
    }

    [Fact]
    public async Task AChannelCreatedOnConnectedPeersOpensToHandlersAttachedAfterTheCallWithTheOtherSidesText()
    {
        // With a QueueLoop, delivery waits until Run is called. That is why the handlers attached
        // after CreateDataChannel("late") still see the open and the reply.
        var loop = new QueueLoop();
        var window = new BrowsingContext(new LoopbackRtcPlatform(), loop).Window;
        var (a, b) = (new RtcPeerConnection(window), new RtcPeerConnection(window));
        b.DataChannel += (_, ev) =>
        {
            var remote = ((RtcDataChannelEvent)ev).Channel;
            remote.Opened += (_, _) => remote.Send("from " + remote.Label);
        };
        // A channel created before Connect makes the handshake include data channels, which the
        // late channel later relies on.
        a.CreateDataChannel("first");
        await Connect(a, b);
        loop.Run();
        var log = new List<String>();

        var late = a.CreateDataChannel("late");
        var state = late.ReadyState;
        late.Opened += (_, _) => log.Add("open");
        late.Message += (_, m) => log.Add($"{((MessageEvent)m).Data}");
        loop.Run();

        // Even on connected peers, a new channel starts as Connecting and opens only when the loop
        // runs.
        Assert.Equal(RtcDataChannelState.Connecting, state);
        Assert.Equal(new[] { "open", "from late" }, log);
    }

    [Fact]
    public async Task PushRefusesOtherOptionsWhileSubscribedAndAChannelTakesAGivenIdOnlyWhenNegotiated()
    {
        var registry = new ServiceWorkerRegistry(new ServiceWorkerPlatform()) { PushPlatform = new PushPlatform() };
        var manager = (await registry.RegisterAsync(new Url("https://a.test/sw.js"), new Url("https://a.test/"))).PushManager;
        // The key is 65 bytes with a leading 4, the length and prefix of an uncompressed P-256
        // public key.
        var key = new Byte[65];
        key[0] = 4;
        await manager.Subscribe(new PushSubscriptionOptionsInit { UserVisibleOnly = true, ApplicationServerKey = key });
        var window = new BrowsingContext(new LoopbackRtcPlatform()).Window;
        var (a, b) = (new RtcPeerConnection(window), new RtcPeerConnection(window));
        RtcDataChannel? remote = null;
        b.DataChannel += (_, ev) => remote = ((RtcDataChannelEvent)ev).Channel;

        // Without Negotiated, the given Id is not kept: the Id is null until the connection
        // assigns one, and the remote channel then gets the same value.
        var given = a.CreateDataChannel("w", new RtcDataChannelInit { Id = 7 });
        // With Negotiated the Id 7 holds at once, since both sides are expected to agree on it
        // themselves.
        var negotiated = a.CreateDataChannel("n", new RtcDataChannelInit { Negotiated = true, Id = 7 });
        var before = given.Id;
        await Connect(a, b);

        // The second subscribe omits UserVisibleOnly. While the first subscription exists, the
        // different options are refused with InvalidStateError.
        Assert.Equal("InvalidStateError", (await Assert.ThrowsAsync<DomException>(() => manager.Subscribe(new PushSubscriptionOptionsInit { ApplicationServerKey = key }))).Name);
        Assert.Equal((null, 7), (before, negotiated.Id));
        Assert.NotNull(given.Id);
        Assert.Equal(given.Id, remote!.Id);
    }

    /// <summary>
    /// Connects a and b by the offer of a, the answer of b and the candidates of both; gives the
    /// candidates of b.
    /// </summary>
    private static async Task<(RtcSessionDescriptionInit, RtcSessionDescriptionInit, List<RtcIceCandidateInit?>)> Connect(RtcPeerConnection a, RtcPeerConnection b)
    {
        var (toA, toB) = (new List<RtcIceCandidateInit?>(), new List<RtcIceCandidateInit?>());
        // Candidates are collected from the events and added only after both descriptions are set,
        // because adding one earlier throws InvalidStateError.
        a.IceCandidate += (_, ev) => toB.Add(((RtcPeerConnectionIceEvent)ev).Candidate?.ToJson());
        // A null candidate is kept as null, so every event of b shows up in the count of toA.
        b.IceCandidate += (_, ev) => toA.Add(((RtcPeerConnectionIceEvent)ev).Candidate?.ToJson());
        var offer = await a.CreateOffer();
        await a.SetLocalDescription(offer);
        await b.SetRemoteDescription(offer);
        var answer = await b.CreateAnswer();
        await b.SetLocalDescription(answer);
        await a.SetRemoteDescription(answer);
        // Each peer gets the candidates of the other: a takes those from b, and b takes those from
        // a.
        foreach (var c in toA) await a.AddIceCandidate(c);
        foreach (var c in toB) await b.AddIceCandidate(c);
        return (offer, answer, toA);
    }

    /// <summary>
    /// Byte arrays show as "[1,2]", blobs as "blob(n)" with n the length, other values by ToString,
    /// and null as "".
    /// </summary>
    private static String Show(Object? data) => data switch
    {
        Byte[] bytes => "[" + String.Join(",", bytes) + "]",
        Blob blob => $"blob({blob.Length})",
        _ => data?.ToString() ?? "",
    };
}
