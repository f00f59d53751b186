/*
 * Places HTTP caching between a caller and a network delegate. For each request, SendAsync either
 * bypasses the cache, answers from a stored variant, revalidates with a conditional request, or
 * fetches the resource and stores it. It leaves the freshness, storability and Vary decisions to
 * HttpCachePolicy. Entries are grouped by origin and by URL without its fragment. Each key holds a
 * list of variants, and every write hands the handler that key's whole list. All writes go through
 * _writes.RunAsync with their origin, and Clock supplies the times used for age calculations.
 */
namespace AngleSharp.Io.Http
{
    using AngleSharp.Dom;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// An HTTP cache implementation based on the http://httpwg.org/specs/rfc7234.html.
    /// </summary>
    public class HttpCache : IHttpCache
    {
        #region Fields

        private readonly HttpCacheOptions _options;
        /// <summary>
        /// Every handler write in this class passes through this queue, tagged with its origin.
        /// </summary>
        private readonly WriteQueue _writes = new WriteQueue();

        #endregion

        #region ctor

        /// <summary>
        /// Initializes a new instance of <see cref="HttpCache"/> using the default options.
        /// </summary>
        public HttpCache()
            : this(new HttpCacheOptions())
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="HttpCache"/> class.
        /// </summary>
        /// <param name="options">The options describing the cache.</param>
        public HttpCache(HttpCacheOptions options)
        {
            _options = options ?? throw new ArgumentNullException(nameof(options));

            if (_options.Handler == null)
            {
                throw new ArgumentException("A handler for storing the cache entries is required.", nameof(options));
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the source of the current time.
        /// </summary>
        internal Func<DateTimeOffset> Clock { get; set; } = () => DateTimeOffset.UtcNow;

        /// <summary>
        /// Gets the options this cache has been created with.
        /// </summary>
        public HttpCacheOptions Options => _options;

        /// <summary>
        /// Handler is read from the options on every use, so assigning a new handler to the options
        /// object later takes effect here too.
        /// </summary>
        private IHttpCacheHandler Handler => _options.Handler;

        #endregion

        #region Methods

        /// <inheritdoc />
        public async Task<IResponse> SendAsync(Request request, Func<Request, CancellationToken, Task<IResponse>> network, CancellationToken cancel)
        {
            var address = request.Address;

            // Only HTTP(S) resources can be cached; anything else is passed on as-is.
            if (address == null || !IsHttp(address.Scheme) || _options.Bypass?.Invoke(request) == true)
            {
                // A null address, a non-HTTP(S) scheme or a Bypass callback returning true sends
                // the request straight to the network. Nothing is read from or written to the
                // cache.
                return await network(request, cancel).ConfigureAwait(false);
            }

            // Only GET and HEAD are answered from the cache; other methods may invalidate stored entries.
            if (request.Method != HttpMethod.Get && request.Method != HttpMethod.Head)
            {
                var result = await network(request, cancel).ConfigureAwait(false);

                // IsUnsafe excludes OPTIONS and TRACE, so methods such as POST, PUT and DELETE
                // trigger invalidation. A null result skips it.
                if (IsUnsafe(request.Method) && result != null)
                {
                    await InvalidateAsync(address, result, cancel).ConfigureAwait(false);
                }

                return result;
            }

            var requestControl = CacheControl.Parse(request.Headers);
            // Request directives can change the mode only when the configured mode is Default (see
            // GetMode).
            var mode = GetMode(requestControl);

            if (mode == HttpCacheMode.NoStore)
            {
                // NoStore skips reading the cache as well as writing to it.
                return await network(request, cancel).ConfigureAwait(false);
            }

            var origin = GetOrigin(address);
            var key = GetKey(address);
            // The handler returns every stored variant for this URL. There may be several when
            // responses carry Vary.
            var variants = await Handler.ReadAsync(origin, key, cancel).ConfigureAwait(false);
            // In Reload mode the stored entry is ignored, but variants is kept so that StoreAsync
            // can replace the matching variant and keep the others. When several variants match,
            // the first one wins.
            var stored = mode == HttpCacheMode.Reload ? null : variants.FirstOrDefault(entry => HttpCachePolicy.MatchesVary(entry, request));

            if (stored != null)
            {
                var now = Clock();

                // ForceCache and OnlyIfCached serve any matching entry, however old it is. Default
                // serves it only while IsFreshEnough holds. Any other mode, such as NoCache, goes
                // on to the network.
                if (mode == HttpCacheMode.ForceCache || mode == HttpCacheMode.OnlyIfCached ||
                    (mode == HttpCacheMode.Default && HttpCachePolicy.IsFreshEnough(stored, requestControl, now, _options.UseHeuristicFreshness)))
                {
                    // The time is taken once, so the freshness check and the Age header use the
                    // same moment.
                    return CreateResponse(stored, request.Method, now);
                }
            }
            else if (mode == HttpCacheMode.OnlyIfCached)
            {
                // "only-if-cached": nothing usable, and consulting the network is not allowed.
                return new DefaultResponse
                {
                    Address = address,
                    StatusCode = HttpStatusCode.GatewayTimeout,
                    Content = Stream.Null,
                };
            }

            // Revalidation needs an ETag or Last-Modified on the stored entry. It is skipped when
            // the caller already sent conditional headers, so the caller's own validators are
            // kept. A 304 then reaches the caller, because IsStorable rejects it.
            var validating = stored != null && HttpCachePolicy.HasValidator(stored) && !HttpCachePolicy.IsConditional(request);
            var conditional = validating ? CreateConditionalRequest(request, stored) : request;
            // Recording the times just before and after the network call lets GetCurrentAge add
            // the network delay to the declared Age.
            var requestTime = Clock();
            var response = await network(conditional, cancel).ConfigureAwait(false);
            var responseTime = Clock();

            if (response == null)
            {
                // A null response from the network is passed back, and nothing is stored.
                return null;
            }

            if (validating && response.StatusCode == HttpStatusCode.NotModified)
            {
                // Update merges the 304's headers into a copy of the stored entry, keeps the
                // cached body, and resets the request and response times. The merged entry then
                // replaces its variant and is served with an Age computed at responseTime.
                var updated = HttpCachePolicy.Update(stored, response.Headers, requestTime, responseTime);
                // The 304 itself is disposed here because only the cached body is returned to the
                // caller.
                response.Dispose();
                await StoreAsync(origin, key, variants, request, updated, cancel).ConfigureAwait(false);
                return CreateResponse(updated, request.Method, responseTime);
            }

            // Prefer a stale response over a broken network.
            if (stored != null && (Int32)response.StatusCode == 0 && HttpCachePolicy.MayServeStale(stored))
            {
                // A status of zero falls back to the stored entry only when that entry has neither
                // must-revalidate nor no-cache. Otherwise the zero-status response is returned as
                // it is.
                response.Dispose();
                return CreateResponse(stored, request.Method, responseTime);
            }

            // HEAD responses carry no body worth storing. The request's no-store is checked again
            // here because GetMode honours it only in Default mode. For example, with ForceCache
            // configured, a request marked no-store still reaches this point.
            if (request.Method != HttpMethod.Head &&
                !requestControl.NoStore &&
                HttpCachePolicy.IsStorable(request, response.Headers, response.StatusCode))
            {
                // A storable response is buffered, so that one read of its body can be both stored
                // and handed back.
                return await BufferAndStoreAsync(request, response, origin, key, variants, requestTime, responseTime, cancel).ConfigureAwait(false);
            }

            // A response that cannot be stored is returned untouched, and any previously stored
            // variant stays in place.
            return response;
        }

        /// <inheritdoc />
        public async Task<IResponse> MatchAsync(Request request, CancellationToken cancel)
        {
            // A read-only lookup. It ignores Bypass, the cache mode and freshness, and returns any
            // matching variant or null.
            var address = request.Address;

            if (address == null || !IsHttp(address.Scheme))
            {
                return null;
            }

            var variants = await Handler.ReadAsync(GetOrigin(address), GetKey(address), cancel).ConfigureAwait(false);
            var stored = variants.FirstOrDefault(entry => HttpCachePolicy.MatchesVary(entry, request));
            return stored == null ? null : CreateResponse(stored, request.Method, Clock());
        }

        /// <inheritdoc />
        public async Task<Boolean> RemoveAsync(Url address, CancellationToken cancel)
        {
            var origin = GetOrigin(address);
            var key = GetKey(address);
            var variants = await Handler.ReadAsync(origin, key, cancel).ConfigureAwait(false);

            if (variants.Count > 0)
            {
                // A null list is handed to the handler for this key. The method returns true only
                // when variants existed beforehand.
                await WriteAsync(origin, key, null, cancel).ConfigureAwait(false);
                return true;
            }

            return false;
        }

        /// <inheritdoc />
        public async Task ClearAsync(String origin, CancellationToken cancel)
        {
            // ToArray takes a snapshot of the keys before any write for this origin runs.
            foreach (var key in Handler.GetKeys(origin).ToArray())
            {
                await WriteAsync(origin, key, null, cancel).ConfigureAwait(false);
            }
        }

        /// <inheritdoc />
        public async Task ClearAsync(CancellationToken cancel)
        {
            // Origins are snapshotted the same way, and each origin is then cleared key by key.
            foreach (var origin in Handler.GetOrigins().ToArray())
            {
                await ClearAsync(origin, cancel).ConfigureAwait(false);
            }
        }

        private HttpCacheMode GetMode(CacheControl requestControl)
        {
            var mode = _options.Mode;

            // Request directives override only the Default mode. No-store takes precedence over
            // only-if-cached, which takes precedence over no-cache. So "no-cache, only-if-cached"
            // yields OnlyIfCached, and a configured ForceCache ignores all three.
            if (mode == HttpCacheMode.Default)
            {
                if (requestControl.NoStore)
                {
                    return HttpCacheMode.NoStore;
                }

                if (requestControl.OnlyIfCached)
                {
                    return HttpCacheMode.OnlyIfCached;
                }

                if (requestControl.NoCache)
                {
                    return HttpCacheMode.NoCache;
                }
            }

            return mode;
        }

        [SuppressMessage("Reliability", "CA2000:Dispose objects before losing scope", Justification = "Ownership moves to the returned, buffered response.")]
        private async Task<IResponse> BufferAndStoreAsync(Request request, IResponse response, String origin, String key, IReadOnlyList<HttpCacheEntry> variants, DateTimeOffset requestTime, DateTimeOffset responseTime, CancellationToken cancel)
        {
            var content = response.Content;
            var limit = _options.MaxEntrySize;
            var body = Array.Empty<Byte>();

            if (content != null)
            {
                // Skip arbitrarily large responses altogether; they are simply transferred.
                if (Int64.TryParse(HttpCachePolicy.GetHeader(response.Headers, HeaderNames.ContentLength), out var length) && length > limit)
                {
                    // A declared Content-Length above MaxEntrySize returns the original response
                    // with its stream unread. A missing or unparsable length falls through to
                    // buffering.
                    return response;
                }

                var buffer = new MemoryStream();
                // The body is read in 81920-byte chunks, and the size is checked after each chunk.
                var chunk = new Byte[81920];
                int read;

                while ((read = await content.ReadAsync(chunk, 0, chunk.Length, cancel).ConfigureAwait(false)) != 0)
                {
                    buffer.Write(chunk, 0, read);

                    // Once more than MaxEntrySize bytes have been read, nothing is stored. The
                    // caller gets a stream built from the bytes already read followed by the rest
                    // of the content.
                    if (buffer.Length > limit)
                    {
                        // Too big to cache; pass it through untouched.
                        return Copy(response, new PrefixedStream(buffer.ToArray(), content));
                    }
                }

                // The original content has now been read to the end. It is disposed, and its bytes
                // become the stored body.
                content.Dispose();
                body = buffer.ToArray();
            }

            // A response with null content is stored with an empty body.
            var entry = HttpCachePolicy.CreateEntry(request, response, body, requestTime, responseTime);
            await StoreAsync(origin, key, variants, request, entry, cancel).ConfigureAwait(false);
            // The caller gets a new read-only stream over the same byte array that was stored.
            // Address, status and headers are copied from the original response.
            return Copy(response, new MemoryStream(body, writable: false));
        }

        private Task StoreAsync(String origin, String key, IReadOnlyList<HttpCacheEntry> variants, Request request, HttpCacheEntry entry, CancellationToken cancel)
        {
            // Variants that match the current request under their own Vary headers are dropped,
            // and the new entry is appended. For example, with stored "en" and "de" variants under
            // Vary: Accept-Language, a new "en" entry replaces the old one and "de" is kept.
            var others = variants.Where(other => !HttpCachePolicy.MatchesVary(other, request));
            return WriteAsync(origin, key, others.Concat(new[] { entry }).ToArray(), cancel);
        }

        /// <summary>
        /// entries is null when a key is being removed, as in RemoveAsync and ClearAsync.
        /// </summary>
        private Task WriteAsync(String origin, String key, IEnumerable<HttpCacheEntry> entries, CancellationToken cancel) =>
            _writes.RunAsync(origin, () => Handler.WriteAsync(origin, key, entries, cancel));

        private async Task InvalidateAsync(Url address, IResponse response, CancellationToken cancel)
        {
            var status = (Int32)response.StatusCode;

            // Only 2xx and 3xx results invalidate. Then the target URL and any same-origin
            // Location or Content-Location are removed.
            if (status >= 200 && status < 400)
            {
                await RemoveAsync(address, cancel).ConfigureAwait(false);

                foreach (var header in new[] { HeaderNames.Location, HeaderNames.ContentLocation })
                {
                    var raw = HttpCachePolicy.GetHeader(response.Headers, header);

                    if (!String.IsNullOrEmpty(raw))
                    {
                        // Relative header values are resolved against the request address before
                        // the origin comparison.
                        var affected = new Url(address, raw);

                        if (affected.IsInvalid == false && GetOrigin(affected) == GetOrigin(address))
                        {
                            await RemoveAsync(affected, cancel).ConfigureAwait(false);
                        }
                    }
                }
            }
        }

        private static Request CreateConditionalRequest(Request request, HttpCacheEntry stored)
        {
            // The headers are copied into a case-insensitive dictionary, so the validators below
            // overwrite any existing If-None-Match or If-Modified-Since, whatever its casing.
            var headers = new Dictionary<String, String>(StringComparer.OrdinalIgnoreCase);

            foreach (var header in request.Headers)
            {
                headers[header.Key] = header.Value;
            }

            var etag = HttpCachePolicy.GetHeader(stored.ResponseHeaders, HeaderNames.ETag);
            var lastModified = HttpCachePolicy.GetHeader(stored.ResponseHeaders, HeaderNames.LastModified);

            // When both validators are stored, both are sent.
            if (etag != null)
            {
                headers[HeaderNames.IfNoneMatch] = etag;
            }

            if (lastModified != null)
            {
                headers[HeaderNames.IfModifiedSince] = lastModified;
            }

            // Method, address and content are carried over unchanged, and only the headers differ
            // from the original request.
            return new Request
            {
                Method = request.Method,
                Address = request.Address,
                Content = request.Content,
                Headers = headers,
            };
        }

        private static IResponse CreateResponse(HttpCacheEntry entry, HttpMethod method, DateTimeOffset now)
        {
            // The stored headers are copied, so setting Age does not change the entry.
            var headers = new Dictionary<String, String>(entry.ResponseHeaders, StringComparer.OrdinalIgnoreCase);
            var age = HttpCachePolicy.GetCurrentAge(entry, now);
            // Age is truncated to whole seconds and floored at zero. An age of 90.7 seconds
            // becomes "90", and a negative age becomes "0".
            headers[HeaderNames.Age] = ((Int64)Math.Max(0, age.TotalSeconds)).ToString(System.Globalization.CultureInfo.InvariantCulture);

            // Each call wraps the shared body in a new read-only stream. HEAD requests get an
            // empty stream.
            return new DefaultResponse
            {
                Address = new Url(entry.Address),
                StatusCode = entry.StatusCode,
                Headers = headers,
                Content = method == HttpMethod.Head ? Stream.Null : new MemoryStream(entry.Body, writable: false),
            };
        }

        private static IResponse Copy(IResponse response, Stream content) => new DefaultResponse
        {
            Address = response.Address,
            StatusCode = response.StatusCode,
            Headers = response.Headers,
            Content = content,
        };

        /// <summary>
        /// The scheme comparison ignores case, so "HTTPS" matches too.
        /// </summary>
        private static Boolean IsHttp(String scheme) =>
            scheme.Equals(ProtocolNames.Http, StringComparison.OrdinalIgnoreCase) ||
            scheme.Equals(ProtocolNames.Https, StringComparison.OrdinalIgnoreCase);

        private static Boolean IsUnsafe(HttpMethod method) =>
            method != HttpMethod.Get &&
            method != HttpMethod.Head &&
            method != HttpMethod.Options &&
            method != HttpMethod.Trace;

        /// <summary>
        /// A Url without an origin is grouped under the empty string.
        /// </summary>
        private static String GetOrigin(Url address) => address.Origin ?? String.Empty;

        /// <summary>
        /// The fragment has no bearing on a resource and is always stripped.
        /// </summary>
        private static String GetKey(Url address)
        {
            var href = address.Href;
            var index = href.IndexOf('#');
            return index < 0 ? href : href.Substring(0, index);
        }

        #endregion
    }
}
