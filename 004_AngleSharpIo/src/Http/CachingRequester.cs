namespace AngleSharp.Io.Http
{
    using AngleSharp.Dom;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// A decorator that routes requests through an <see cref="IHttpCache"/>.
    /// </summary>
    [SuppressMessage("Naming", "CA1716:Identifiers should not match keywords", Justification = "Protocol is more descriptive.")]
    public class CachingRequester : BaseRequester
    {
        #region Fields

        private readonly IRequester _inner;
        private readonly IHttpCache _cache;

        #endregion

        #region ctor

        /// <summary>
        /// Initializes a new instance of <see cref="CachingRequester"/> class.
        /// </summary>
        /// <param name="inner">The requester for actually fetching resources.</param>
        /// <param name="cache">The cache for storing and reusing resources.</param>
        public CachingRequester(IRequester inner, IHttpCache cache)
        {
            // Both dependencies are required; a null for either throws at construction.
            _inner = inner ?? throw new ArgumentNullException(nameof(inner));
            _cache = cache ?? throw new ArgumentNullException(nameof(cache));
        }

        #endregion

        #region Properties

        public IRequester Inner => _inner;

        public IHttpCache Cache => _cache;

        #endregion

        #region Methods

        /// <summary>
        /// Protocol support is decided entirely by the inner requester, so this decorator accepts
        /// exactly the protocols it wraps.
        /// </summary>
        public override Boolean SupportsProtocol(String protocol) =>
            _inner.SupportsProtocol(protocol);

        /// <summary>
        /// Sends the request through the cache, which asks the inner requester when it must.
        /// </summary>
        protected override Task<IResponse> PerformRequestAsync(Request request, CancellationToken cancel) =>
            _cache.SendAsync(request, _inner.RequestAsync, cancel);

        #endregion
    }
}
