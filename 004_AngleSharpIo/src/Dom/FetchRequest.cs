namespace AngleSharp.Io.Dom
{
    using AngleSharp.Attributes;
    using System;
    using System.IO;
    using System.Threading.Tasks;

    /// <summary>
    /// Represents a fetch request.
    /// </summary>
    [DomName("Request")]
    [DomExposed("Window")]
    [DomExposed("Worker")]
    public sealed class FetchRequest
    {
        #region Fields

        private readonly Byte[] _body;
        private readonly String _mimeType;
        private Boolean _isBodyUsed;
        private ReadableStream _bodyStream;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new fetch request from the given resource and options.
        /// </summary>
        /// <param name="window">The target window.</param>
        /// <param name="input">The raw input that should be used (e.g., URL or request object).</param>
        /// <param name="options">The optional options to be used.</param>
        [DomConstructor]
        public FetchRequest(AngleSharp.Dom.IWindow window, Object input, FetchOptions options = null)
        {
            FetchRequest request = null;

            // Copying from another request takes its URL as it is, without resolving it again
            // against the window's document.
            if (input is FetchRequest sourceRequest)
            {
                request = sourceRequest;
                Url = request.Url;
            }
            else
            {
                Url = Resolve(window, input);
            }

            // Each setting comes from the options first, then from the source request, then from a
            // fixed default, so an explicit option always overrides what is copied.
            Method = Normalize(options?.Method ?? request?.Method);
            // The headers are always copied into a new collection, so later changes made through
            // this request's headers don't affect the options or the source request.
            Headers = new Headers(options?.Headers ?? request?.Headers);
            Signal = options?.Signal ?? request?.Signal ?? new AbortSignal();
            Mode = options?.Mode ?? request?.Mode ?? "cors";
            Credentials = options?.Credentials ?? request?.Credentials ?? "same-origin";
            Cache = options?.Cache ?? request?.Cache ?? "default";
            Redirect = options?.Redirect ?? request?.Redirect ?? "follow";
            Referrer = options?.Referrer ?? request?.Referrer ?? "about:client";
            ReferrerPolicy = options?.ReferrerPolicy ?? request?.ReferrerPolicy ?? String.Empty;
            Integrity = options?.Integrity ?? request?.Integrity ?? String.Empty;
            IsKeepAlive = options?.KeepAlive ?? request?.IsKeepAlive ?? false;
            _mimeType = options?.MimeType ?? request?._mimeType;

            // A body given in the options replaces the source request's body, and the source's
            // body is then left untouched and unused.
            if (options?.Body is { } body)
            {
                var serialized = RequestBody.Serialize(body);
                _body = Read(serialized.Content);
                // A string body gets a UTF-8 text type only when the serializer reports no content
                // type of its own.
                var contentType = serialized.ContentType
                    ?? (options.Body is String ? "text/plain;charset=UTF-8" : null);

                // A content type the caller already set in the headers is kept and never
                // overwritten.
                if (contentType != null && !Headers.Has(HeaderNames.ContentType))
                {
                    Headers.Set(HeaderNames.ContentType, contentType);
                }
            }
            else if (request?._body is not null)
            {
                // Taking the body marks the source request's body as used, so the same body can't
                // be consumed through two requests.
                _body = request.TakeBody();
            }

            // This check comes after the method is normalized, so "get" or "head" in any casing is
            // rejected too.
            if (_body != null && (Method == "GET" || Method == "HEAD"))
            {
                throw new InvalidOperationException("A request with the method GET or HEAD can't have a body.");
            }
        }

        /// <summary>
        /// Used only by Clone: the body array is shared, not copied, and the clone starts unused
        /// with no stream of its own.
        /// </summary>
        private FetchRequest(FetchRequest source)
        {
            Url = source.Url;
            Method = source.Method;
            Headers = new Headers(source.Headers);
            Signal = source.Signal;
            Mode = source.Mode;
            Credentials = source.Credentials;
            Cache = source.Cache;
            Redirect = source.Redirect;
            Referrer = source.Referrer;
            ReferrerPolicy = source.ReferrerPolicy;
            Integrity = source.Integrity;
            IsKeepAlive = source.IsKeepAlive;
            _mimeType = source._mimeType;
            _body = source._body;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the absolute URL of the request.
        /// </summary>
        [DomName("url")]
        public String Url { get; }

        /// <summary>
        /// Gets the HTTP method.
        /// </summary>
        [DomName("method")]
        public String Method { get; }

        /// <summary>
        /// Gets the headers of the request.
        /// </summary>
        [DomName("headers")]
        public Headers Headers { get; }

        /// <summary>
        /// Gets the signal of the request for aborting.
        /// </summary>
        [DomName("signal")]
        public AbortSignal Signal { get; }

        /// <summary>
        /// Gets the intended mode for the request.
        /// </summary>
        [DomName("mode")]
        public String Mode { get; }

        /// <summary>
        /// Gets the intended mode for credentials.
        /// </summary>
        [DomName("credentials")]
        public String Credentials { get; }

        /// <summary>
        /// Gets the intended mode for the cache.
        /// </summary>
        [DomName("cache")]
        public String Cache { get; }

        /// <summary>
        /// Gets the intended mode for the redirect.
        /// </summary>
        [DomName("redirect")]
        public String Redirect { get; }

        /// <summary>
        /// Gets the intended referrer for the request.
        /// </summary>
        [DomName("referrer")]
        public String Referrer { get; }

        /// <summary>
        /// Gets the intended referrer policy for the request.
        /// </summary>
        [DomName("referrerPolicy")]
        public String ReferrerPolicy { get; }

        /// <summary>
        /// Gets the intended integrity for the request.
        /// </summary>
        [DomName("integrity")]
        public String Integrity { get; }

        /// <summary>
        /// Gets the keep-alive state of the request.
        /// </summary>
        [DomName("keepalive")]
        public Boolean IsKeepAlive { get; }

        /// <summary>
        /// Gets the used state of the body.
        /// </summary>
        [DomName("bodyUsed")]
        public Boolean IsBodyUsed => _isBodyUsed;

        /// <summary>
        /// Gets the body as a readable stream.
        /// </summary>
        [DomName("body")]
        public ReadableStream Body
        {
            get
            {
                if (_body is null)
                {
                    return null;
                }

                // The stream is created once and cached. Any read or other disturbance of it marks
                // the body as used.
                if (_bodyStream is null)
                {
                    _bodyStream = ReadableStream.FromStream(new MemoryStream(_body, false));
                    _bodyStream.OnDisturbed(() => _isBodyUsed = true);
                }

                return _bodyStream;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the body as text.
        /// </summary>
        [DomName("text")]
        public Task<String> Text()
        {
            // A request with no body reads as an empty string and stays unused. A second read of a
            // present body throws.
            var body = TakeBody();
            var text = body is null ? String.Empty : Blob.Decode(body);
            return Task.FromResult(text);
        }

        /// <summary>
        /// Gets the body as JSON.
        /// </summary>
        [DomName("json")]
        public async Task<Object> Json()
        {
            var text = await Text().ConfigureAwait(false);
            return JsonReader.Parse(text);
        }

        /// <summary>
        /// Clones the request.
        /// </summary>
        [DomName("clone")]
        public FetchRequest Clone()
        {
            if (_isBodyUsed)
            {
                throw new InvalidOperationException("The body has already been read.");
            }

            return new FetchRequest(this);
        }

        /// <summary>
        /// Building options consumes the body, so this request can't be read or cloned afterwards.
        /// </summary>
        internal FetchOptions ToOptions() => new()
        {
            Method = Method,
            Headers = Headers,
            Body = TakeBody(),
            MimeType = _mimeType,
            Signal = Signal
        };

        Byte[] TakeBody()
        {
            // A null body is never marked used, so requests without a body can be read any number
            // of times.
            if (_body is not null && _isBodyUsed)
            {
                throw new InvalidOperationException("The body has already been read.");
            }

            _isBodyUsed = _body is not null;
            return _body;
        }

        static String Resolve(AngleSharp.Dom.IWindow window, Object input)
        {
            var raw = input?.ToString();
            var baseUri = window?.Document?.BaseUri;
            var url = baseUri is null ? new AngleSharp.Dom.Url(raw ?? String.Empty) : new AngleSharp.Dom.Url(new AngleSharp.Dom.Url(baseUri), raw ?? String.Empty);

            if (url.IsInvalid)
            {
                throw new InvalidOperationException($"The address '{raw}' is invalid.");
            }

            return url.Href;
        }

        static String Normalize(String method)
        {
            if (String.IsNullOrEmpty(method))
            {
                return "GET";
            }

            // Only the listed standard methods come back upper-cased. Any other method keeps its
            // original casing, so "patch" stays "patch".
            var value = method.ToUpperInvariant();

            switch (value)
            {
                case "DELETE":
                case "GET":
                case "PUT":
                case "HEAD":
                case "POST":
                case "OPTIONS":
                    return value;
                // Forbidden methods are rejected in any casing, because the comparison is made on
                // the upper-cased value.
                case "CONNECT":
                case "TRACE":
                case "TRACK":
                    throw new InvalidOperationException($"The method '{method}' is not allowed.");
                default:
                    return method;
            }
        }

        static Byte[] Read(Stream content)
        {
            using var buffer = new MemoryStream();
            content.CopyTo(buffer);
            return buffer.ToArray();
        }

        #endregion
    }
}
