using System;
using System.Threading.Tasks;


namespace AngleSharp.Io.WebRtc
{
    /// <summary>
    /// Defines the interface for the actual peer connection of a user agent.
    /// </summary>
    /// <remarks>
    /// The specification is defined at
    /// <see href="http://w3c.github.io/webrtc-pc/"/>.
    /// </remarks>
    public interface IRtcPeer : IDisposable
    {
        /// <summary>
        /// Creates the local description to initiate a session for an offer
        /// (initiator) and passes the session description, in JSON, to the
        /// caller as text. This method may fail and the error has to be
        /// propagated to the caller with exceptions.
        /// </summary>
        /// <param name="request">The session description request.</param>
        /// <returns>The associated task.</returns>
        Task<String> CreateOfferAsync(RtcSdpRequest request);

        /// <summary>
        /// Creates the local description to initiate a session for an answer
        /// (responder) and passes the session description, in JSON, to the
        /// caller as text. This method may fail and the error has to be
        /// propagated to the caller with exceptions.
        /// </summary>
        /// <param name="request">The session description request.</param>
        /// <returns>The associated task.</returns>
        Task<String> CreateAnswerAsync(RtcSdpRequest request);

        /// <summary>
        /// Instructs the peer connection to accept the description which is
        /// being used to configure the local session. This method may fail and
        /// the error has to be propagated to the caller with exceptions.
        /// </summary>
        /// <param name="description">The description to be used as local.</param>
        /// <returns>The associated task.</returns>
        Task SetLocalDescriptionAsync(RtcSessionDescription description);

        /// <summary>
        /// Instructs the peer connection to accept the description which is
        /// being used to configure the remote session. This method may fail and
        /// the error has to be propagated to the caller with exceptions.
        /// </summary>
        /// <param name="description">The description to be used as remote.</param>
        /// <returns>The associated task.</returns>
        Task SetRemoteDescriptionAsync(RtcSessionDescription description);

        /// <summary>
        /// Instructs the peer connection to revert to the previous stable state,
        /// undoing any in-progress offer or answer exchange. This rollback
        /// complete, cancels any jsep description application, and frees any
        /// resources associated with these. This method may fail and the error
        /// has to be propagated to the caller with exceptions.
        /// </summary>
        /// <returns>The associated task.</returns>
        Task RollbackAsync();

        /// <summary>
        /// Instructs the peer connection to accept the information about a
        /// discovered Candidate ICE. This method may fail and the error
        /// has to be propagated to the caller with exceptions.
        /// </summary>
        /// <param name="candidate">The candidate to add.</param>
        /// <returns>The associated task.</returns>
        Task AddIceCandidateAsync(RtcIceCandidate candidate);

        /// <summary>
        /// Configures the peer connection.
        /// </summary>
        /// <param name="configuration">The peer configuration.</param>
        void SetConfiguration(RtcConfiguration configuration);

        /// <summary>
        /// Creates a data channel between the peer connections.
        /// </summary>
        /// <param name="channel">The incomplete channel information.</param>
        void CreateDataChannel(RtcDataChannel channel);

        /// <summary>
        /// Sends the data to the data channel.
        /// </summary>
        /// <param name="channel">The data channel instance.</param>
        /// <param name="data">The data to send.</param>
        void Send(RtcDataChannel channel, Object data);

        /// <summary>
        /// Closes the given data channel.
        /// </summary>
        /// <param name="channel">The data channel instance.</param>
        void CloseDataChannel(RtcDataChannel channel);
    }
}
