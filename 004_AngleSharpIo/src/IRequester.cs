namespace AngleSharp.Io
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Sends requests for the protocols it supports.
    /// </summary>
    public interface IRequester
    {
        /// <summary>
        /// Sends the request.
        /// </summary>
        /// <param name="request">The request to send.</param>
        /// <param name="cancel">The token for cancelling the request.</param>
        /// <returns>The task that gives the response.</returns>
        Task<IResponse> RequestAsync(Request request, CancellationToken cancel);

        /// <summary>
        /// Checks if the protocol, e.g. "http", is supported.
        /// </summary>
        /// <param name="protocol">The scheme without colon.</param>
        Boolean SupportsProtocol(String protocol);
    }
}
