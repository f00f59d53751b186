namespace AngleSharp.Io
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// The base of the requesters: a request is performed by the derived class.
    /// </summary>
    public abstract class BaseRequester : IRequester
    {
        /// <inheritdoc />
        public Task<IResponse> RequestAsync(Request request, CancellationToken cancel) =>
            PerformRequestAsync(request, cancel);

        /// <inheritdoc />
        public abstract Boolean SupportsProtocol(String protocol);

        /// <summary>
        /// Performs the request.
        /// </summary>
        /// <param name="request">The request to perform.</param>
        /// <param name="cancel">The token for cancelling the request.</param>
        /// <returns>The task that gives the response.</returns>
        protected abstract Task<IResponse> PerformRequestAsync(Request request, CancellationToken cancel);
    }
}
