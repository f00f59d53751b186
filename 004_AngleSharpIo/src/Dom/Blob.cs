namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;

/// <summary>
/// Immutable bytes with a MIME type, made from strings (as UTF-8), bytes and other blobs.
/// </summary>
[DomName("Blob"), DomExposed("Window"), DomExposed("Worker")]
public class Blob : IBlob
{
    private readonly Byte[] _content;

    /// <summary>
    /// Creates a blob from the concatenated parts.
    /// </summary>
    [DomConstructor]
    public Blob(Object[] blobParts, BlobPropertyBag? options = null)
        : this(Concat(blobParts), options?.Type ?? String.Empty)
    {
    }

    /// <summary>
    /// Creates a blob over the given bytes, which are not copied.
    /// </summary>
    public Blob(Byte[] content, String type)
    {
        _content = content ?? Array.Empty<Byte>();
        // The type is kept in lower case, as the MIME type compares without case; one with
        // characters outside U+0020 to U+007E becomes empty.
        type ??= String.Empty;
        Type = type.AsSpan().IndexOfAnyExceptInRange(' ', '~') < 0 ? type.ToLowerInvariant() : String.Empty;
    }

    public Int32 Length => _content.Length;

    public String Type { get; }

    public Boolean IsClosed { get; private set; }

    /// <summary>
    /// Gets a new read-only stream over the bytes, so readers don't share a position.
    /// </summary>
    public Stream Body => new MemoryStream(_content, false);

    /// <summary>
    /// Negative positions count from the end; the range is clamped to the blob, and the new blob
    /// has the given type or none.
    /// </summary>
    public IBlob Slice(Int32 start = 0, Int32 end = Int32.MaxValue, String? contentType = null)
    {
        var from = Clamp(start);
        var span = Math.Max(Clamp(end) - from, 0);
        return new Blob(_content.AsSpan(from, span).ToArray(), contentType ?? String.Empty);
    }

    [DomName("text")]
    public Task<String> Text() => Task.FromResult(Decode(_content));

    /// <summary>
    /// Decodes the bytes as UTF-8, dropping a leading byte order mark.
    /// </summary>
    internal static String Decode(ReadOnlySpan<Byte> bytes) =>
        Encoding.UTF8.GetString(bytes.StartsWith(Encoding.UTF8.Preamble) ? bytes[Encoding.UTF8.Preamble.Length..] : bytes);

    [DomName("arrayBuffer")]
    public Task<Byte[]> ArrayBuffer() => Task.FromResult((Byte[])_content.Clone());

    [DomName("stream")]
    public ReadableStream Stream() => ReadableStream.FromStream(Body);

    public void Close() => IsClosed = true;

    void IDisposable.Dispose() => Close();

    private Int32 Clamp(Int32 position) =>
        position < 0 ? Math.Max(_content.Length + position, 0) : Math.Min(position, _content.Length);

    private static Byte[] Concat(Object[]? parts)
    {
        using var content = new MemoryStream();

        foreach (var part in parts ?? Array.Empty<Object>())
        {
            switch (part)
            {
                case Byte[] bytes:
                    content.Write(bytes);
                    break;
                case ArraySegment<Byte> segment:
                    content.Write(segment);
                    break;
                case IBlob blob:
                    var body = blob.Body;
                    if (body.CanSeek)
                        body.Seek(0, SeekOrigin.Begin);
                    body.CopyTo(content);
                    break;
                default:
                    content.Write(Encoding.UTF8.GetBytes(part?.ToString() ?? String.Empty));
                    break;
            }
        }

        return content.ToArray();
    }
}

/// <summary>
/// Initializes a Blob with a set of default property values.
/// </summary>
public class BlobPropertyBag
{
    /// <summary>
    /// Gets or sets the MIME type of the content.
    /// </summary>
    [DomName("type")]
    public String? Type { get; set; }
}
