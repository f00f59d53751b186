namespace AngleSharp.Io.ServiceWorkerApi
{
    using AngleSharp.Dom;
    using AngleSharp.Io.Dom;
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Requester which prefers a controlling service worker's FetchEvent response.
    /// </summary>
    public class ServiceWorkerRequester : BaseRequester
    {
        private readonly IRequester _inner;
        private readonly ServiceWorkerRegistry _registry;

        /// <summary>
        /// Creates a service-worker-aware requester around an existing requester.
        /// </summary>
        public ServiceWorkerRequester(IRequester inner, ServiceWorkerRegistry registry)
        {
            _inner = inner ?? throw new ArgumentNullException(nameof(inner));
            _registry = registry ?? throw new ArgumentNullException(nameof(registry));
        }

        /// <summary>
        /// Gets the wrapped requester.
        /// </summary>
        public IRequester Inner => _inner;

        /// <summary>
        /// Gets the registration table used for scope matching.
        /// </summary>
        public ServiceWorkerRegistry Registry => _registry;

        /// <inheritdoc />
        public override Boolean SupportsProtocol(String protocol) => _inner.SupportsProtocol(protocol);

        /// <inheritdoc />
        protected override async Task<IResponse> PerformRequestAsync(Request request, CancellationToken cancel)
        {
            // Only an activated worker intercepts; installing or activating workers fall through
            // to the wrapped requester.
            var worker = _registry.Match(request.Address)?.Active;

            if (worker?.State == ServiceWorkerState.Activated)
            {
                var response = await _registry.Platform.FetchAsync(worker, request, cancel).ConfigureAwait(false);

                // A null response from the worker means no response, so the request goes to the
                // network as usual.
                if (response is not null)
                {
                    return response;
                }
            }

            return await _inner.RequestAsync(request, cancel).ConfigureAwait(false);
        }
    }
}
