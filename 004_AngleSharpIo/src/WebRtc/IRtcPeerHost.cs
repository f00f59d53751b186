using System;
using System.Collections.Generic;


namespace AngleSharp.Io.WebRtc
{
    /// <summary>
    /// Defines the interface for a peer connection implementation handling
    /// callbacks from the underlying implementation of the peer connection.
    /// </summary>
    /// <remarks>
    /// The specification is defined at
    /// <see href="http://w3c.github.io/webrtc-pc/"/>.
    /// </remarks>
    public interface IRtcPeerHost
    {
        /// <summary>
        /// Gets a list of known data channels.
        /// </summary>
        IReadOnlyList<RtcDataChannel> DataChannels { get; }

        /// <summary>
        /// Handles a request regarding the collection of ICE candidates which
        /// are generated locally to be sent to the remote peer.
        /// </summary>
        /// <param name="candidate">The discovered ICE candidate.</param>
        void AddLocalCandidate(RtcIceCandidateInit candidate);

        /// <summary>
        /// Sets the overall state of the candidate gathering protocol.
        /// </summary>
        /// <param name="state">The ICE gathering state.</param>
        void SetIceGatheringState(RtcIceGatheringState state);

        /// <summary>
        /// Changes the ICE connection state.
        /// </summary>
        /// <param name="state">The ICE connection state.</param>
        void SetIceConnectionState(RtcIceConnectionState state);

        /// <summary>
        /// Creates a data channel for the remote peer.
        /// </summary>
        /// <param name="label">The label from the remote.</param>
        /// <param name="options">Additional options of the channel.</param>
        /// <returns>The created data channel.</returns>
        RtcDataChannel CreateRemoteDataChannel(String label, RtcDataChannelInit options);

        /// <summary>
        /// Announces the existance of the given data channel.
        /// </summary>
        /// <param name="channel">The data channel which should be announced.</param>
        void AnnounceDataChannel(RtcDataChannel channel);

        /// <summary>
        /// Opens the given data channel and assigns the unique identifier to it.
        /// </summary>
        /// <param name="channel">The data channel to open.</param>
        /// <param name="id">The unique channel identifier.</param>
        void OpenDataChannel(RtcDataChannel channel, UInt16 id);

        /// <summary>
        /// Receives a message in the given format.
        /// </summary>
        /// <param name="channel">The channel to receive data with.</param>
        /// <param name="data">The payload of the message.</param>
        void ReceiveMessage(RtcDataChannel channel, Object data);

        /// <summary>
        /// Closes the data channel.
        /// </summary>
        /// <param name="channel">The data channel which should be closed.</param>
        void CloseDataChannel(RtcDataChannel channel);
    }
}
