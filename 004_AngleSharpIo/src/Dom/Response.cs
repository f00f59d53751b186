/*
 * Presents an IResponse as a Fetch Response whose body can be consumed once: either as a
 * ReadableStream through Body, or in full through Text, ArrayBuffer, Bytes, Blob or Json, all of
 * which go through ReadBodyAsync. _isBodyUsed and the stream's lock turn a second read into an
 * error. Clone moves the content into _sharedBody, a lazy buffer read once and shared by the
 * original and each copy. An optional AbortSignal fails stream and buffered reads with its reason.
 */
using AngleSharp.Attributes;
using AngleSharp.Io;
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace AngleSharp.Io.Dom;

/// <summary>
/// Represents a non-thenable Fetch response.
/// </summary>
[DomName("Response")]
[DomExposed("Window")]
[DomExposed("Worker")]
public sealed class Response
{
    private readonly IResponse _response;
    private readonly Boolean _isRedirected;
    private readonly AbortSignal? _signal;
    private readonly String? _statusText;
    private readonly String _type = "basic";
    /// <summary>
    /// Set by Clone and shared by every copy; the lazy task reads the original content at most
    /// once.
    /// </summary>
    private Lazy<Task<Byte[]>>? _sharedBody;
    private ReadableStream? _body;
    /// <summary>
    /// Set when a buffered read starts or when the body stream is first disturbed.
    /// </summary>
    private Boolean _isBodyUsed;

    /// <summary>
    /// Creates a response with an optional body.
    /// </summary>
    [DomConstructor]
    public Response(Object? body = null, ResponseInit? init = null)
        : this(CreateResponse(body, init), false, null)
    {
        // A constructed response keeps its given status text, empty by default, instead of one
        // derived from the status code.
        _statusText = init?.StatusText ?? String.Empty;
        _type = "default";
    }

    /// <summary>
    /// Creates a response facade from an existing response.
    /// </summary>
    public Response(IResponse response, Boolean isRedirected = false)
        : this(response, isRedirected, null)
    {
    }

    internal Response(IResponse response, Boolean isRedirected, AbortSignal? signal)
    {
        _signal = signal;
        _response = response ?? throw new ArgumentNullException(nameof(response));
        _isRedirected = isRedirected;
        Headers = new Headers(response.Headers);
    }

    private Response(Response source)
    {
        _response = source._response;
        _isRedirected = source._isRedirected;
        _signal = source._signal;
        _statusText = source._statusText;
        _type = source._type;
        _sharedBody = source._sharedBody;
        // The copy gets its own headers and starts with an unused body and no stream; only the
        // buffered content is shared.
        Headers = new Headers(source.Headers);
    }

    [DomName("status")]
    public Int32 Status => (Int32)_response.StatusCode;

    [DomName("statusText")]
    public String StatusText => _statusText ?? GetStatusText(_response.StatusCode);

    [DomName("ok")]
    public Boolean IsOk => Status >= 200 && Status <= 299;

    /// <summary>
    /// The fragment is dropped from the address; with no address the URL is an empty string.
    /// </summary>
    [DomName("url")]
    public String Url => _response.Address is { } address ? new AngleSharp.Dom.Url(address) { Fragment = null }.Href : String.Empty;

    [DomName("redirected")]
    public Boolean IsRedirected => _isRedirected;

    [DomName("type")]
    public String Type => _type;

    [DomName("headers")]
    public Headers Headers { get; }

    [DomName("bodyUsed")]
    public Boolean IsBodyUsed => _isBodyUsed;

    [DomName("body")]
    public ReadableStream Body
    {
        get
        {
            // Created on first access and reused afterwards, so every caller sees one stream and
            // its lock.
            if (_body == null)
            {
                _body = CreateBodyStream();
                _body.OnDisturbed(() => _isBodyUsed = true);
                // Aborting the fetch's signal errors the body with its reason.
                _signal?.OnAbort(() => _body?.ErrorInternal(_signal.Reason));
            }

            return _body;
        }
    }

    [DomName("text")]
    public async Task<String> Text()
    {
        var bytes = await ReadBodyAsync().ConfigureAwait(false);
        using var stream = new MemoryStream(bytes);
        using var reader = new StreamReader(stream, GetEncoding(), true);
        return reader.ReadToEnd();
    }

    [DomName("arrayBuffer")]
    public Task<Byte[]> ArrayBuffer() => ReadBodyAsync();

    [DomName("bytes")]
    public async Task<ArraySegment<Byte>> Bytes()
    {
        var bytes = await ReadBodyAsync().ConfigureAwait(false);
        return new ArraySegment<Byte>(bytes);
    }

    [DomName("blob")]
    public async Task<Blob> Blob()
    {
        var bytes = await ReadBodyAsync().ConfigureAwait(false);
        var type = Headers.Get(HeaderNames.ContentType) ?? String.Empty;
        return new Blob(bytes, type);
    }

    private async Task<Byte[]> ReadBodyAsync()
    {
        _signal?.ThrowIfAborted();

        // A body read through Body, or a stream that a reader holds, cannot also be read in full.
        if (_isBodyUsed || _body?.Locked == true)
            throw new InvalidOperationException("The body has already been read.");

        // Marked before the first await, so a second call fails at once instead of racing the
        // first.
        _isBodyUsed = true;

        // Aborting the fetch's signal while the body is read fails the read with its reason.
        using var cancel = new CancellationTokenSource();
        // Kept in a local so the same delegate can be removed in the finally block.
        Action abort = cancel.Cancel;
        _signal?.OnAbort(abort);

        try
        {
            // WaitAsync stops only this wait on abort; the shared read itself has no token and
            // goes on for the other copies.
            if (_sharedBody != null)
                return await _sharedBody.Value.WaitAsync(cancel.Token).ConfigureAwait(false);

            // Once the body stream exists, reads go through it so state stays consistent; the
            // stream itself fails on the abort.
            if (_body != null)
            {
                using var memory = new MemoryStream();
                using var content = new ReadableStreamContentStream(_body);
                await content.CopyToAsync(memory).ConfigureAwait(false);
                return memory.ToArray();
            }

            return await ReadAllAsync(_response.Content, cancel.Token).ConfigureAwait(false);
        }
        catch (OperationCanceledException) when (_signal?.IsAborted == true)
        {
            // Replaces the cancellation caused by the abort with the signal's own exception.
            throw _signal.CreateException();
        }
        finally
        {
            _signal?.RemoveOnAbort(abort);
        }
    }

    private ReadableStream CreateBodyStream()
    {
        // Each copy's stream awaits the same buffered bytes and emits them as one chunk, or none
        // when empty, then closes.
        if (_sharedBody != null)
        {
            var shared = _sharedBody;
            return new ReadableStream(async controller =>
            {
                var bytes = await shared.Value.ConfigureAwait(false);
                if (bytes.Length > 0)
                    controller.Enqueue(new ArraySegment<Byte>(bytes));

                controller.Close();
            });
        }

        return ReadableStream.FromStream(_response.Content ?? Stream.Null);
    }

    [DomName("clone")]
    public Response Clone()
    {
        if (_isBodyUsed || _body?.Locked == true)
            throw new InvalidOperationException("The body has already been read.");

        // Only the first clone creates the shared buffer; later clones of this or any copy reuse
        // it.
        if (_sharedBody == null)
        {
            var content = _response.Content;
            _sharedBody = new Lazy<Task<Byte[]>>(() => ReadAllAsync(content));
            // A body stream made before, still unread, is locked and replaced by one over the
            // shared buffer, so the content has one reader.
            _body?.GetReader();
            _body = null;
        }

        return new Response(this);
    }

    [DomName("json")]
    public async Task<Object?> Json()
    {
        var text = await Text().ConfigureAwait(false);
        return JsonReader.Parse(text);
    }

    private static async Task<Byte[]> ReadAllAsync(Stream? content, CancellationToken cancel = default)
    {
        if (content == null)
            return Array.Empty<Byte>();

        using var memory = new MemoryStream();
        await content.CopyToAsync(memory, cancel).ConfigureAwait(false);
        return memory.ToArray();
    }

    private static IResponse CreateResponse(Object? body, ResponseInit? init)
    {
        var status = init?.Status ?? 200;
        // The range is inclusive, so 200 and 599 pass while 199 or 600 throw.
        if (status < 200 || status > 599)
            throw new InvalidOperationException($"The status {status} is out of range.");

        var response = new DefaultResponse { StatusCode = (System.Net.HttpStatusCode)status };
        var headers = new Headers(init?.Headers);

        if (body != null)
        {
            var serialized = RequestBody.Serialize(body);
            // A string body with no content type of its own is labelled as UTF-8 plain text.
            var contentType = serialized.ContentType ??
                (body is String ? "text/plain;charset=UTF-8" : null);
            response.Content = serialized.Content;
            // A Content-Type given in the init headers wins over the derived one.
            if (contentType != null && !headers.Has(HeaderNames.ContentType))
                headers.Set(HeaderNames.ContentType, contentType);
        }

        foreach (var pair in headers.Pairs)
            response.Headers[pair.Key] = pair.Value;

        return response;
    }

    private Encoding GetEncoding()
    {
        var contentType = Headers.Get(HeaderNames.ContentType);
        if (contentType != null)
        {
            var mime = new MimeType(contentType);
            var charset = mime.GetParameter("charset");
            // An absent, empty or unsupported charset falls back to UTF-8; Text's StreamReader may
            // still switch on a byte order mark.
            if (!String.IsNullOrEmpty(charset) && EncodingSupport.IsSupported(charset))
                return EncodingSupport.Resolve(charset);
        }

        return EncodingSupport.Utf8;
    }

    private static String GetStatusText(System.Net.HttpStatusCode status)
    {
        var text = status.ToString();
        var result = new StringBuilder(text.Length + 4);
        for (var i = 0; i < text.Length; i++)
        {
            // Adds a space before each capital that follows a non-capital, so NotFound gives "Not
            // Found" and OK stays "OK"; a code with no enum name, such as 299, gives "299".
            if (i > 0 && Char.IsUpper(text[i]) && !Char.IsUpper(text[i - 1]))
                result.Append(' ');

            result.Append(text[i]);
        }

        return result.ToString();
    }
}

/// <summary>
/// Represents Fetch response initialization data.
/// </summary>
[DomName("ResponseInit")]
public sealed class ResponseInit
{
    /// <summary>
    /// A null status becomes 200 in CreateResponse.
    /// </summary>
    [DomName("status")]
    public Int32? Status { get; set; }

    [DomName("statusText")]
    public String? StatusText { get; set; }

    [DomName("headers")]
    public Headers? Headers { get; set; }
}
