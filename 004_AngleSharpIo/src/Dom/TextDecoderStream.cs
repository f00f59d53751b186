/*
 * Decodes binary chunks into strings by wrapping a TransformStream whose transform and flush
 * callbacks both call Decode. One Decoder is kept for the whole stream, so a multi-byte sequence
 * split across chunks is completed by the next chunk. The flush call passes final, so leftover
 * bytes are emitted or reported. Unless IgnoreBom is set, the stream's first bytes are checked
 * once against the encoding's byte order mark. A partial match is withheld until more bytes
 * arrive, and a full match is dropped from the output.
 */
namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using System;
using System.Text;
using System.Threading.Tasks;

[DomName("TextDecoderStream"), DomExposed("Window"), DomExposed("Worker")]
public sealed class TextDecoderStream
{
    private static readonly Byte[] Utf8Bom = new Byte[] { 239, 187, 191 };
    private static readonly Byte[] Utf16LeBom = new Byte[] { 255, 254 };
    private static readonly Byte[] Utf16BeBom = new Byte[] { 254, 255 };

    private readonly TransformStream _transform;
    private readonly Encoding _encoding;
    private readonly Decoder _decoder;
    private readonly Boolean _ignoreBom;
    private Boolean _bomChecked;
    private Byte[] _withheld = Array.Empty<Byte>();

    [DomConstructor]
    public TextDecoderStream(String label = "utf-8", TextDecoderOptions? options = null)
    {
        // A rejected label fails construction with NotSupportedException before any state is
        // built.
        if (!EncodingSupport.IsSupported(label ?? String.Empty))
        {
            throw new NotSupportedException($"The encoding '{label}' is not supported.");
        }

        // Clone gives this stream its own Encoding, so setting the fallback below does not alter
        // the instance that Resolve returned.
        var resolved = (Encoding)EncodingSupport.Resolve(label).Clone();
        // With Fatal, invalid input throws DecoderFallbackException out of Decode; otherwise each
        // invalid sequence becomes U+FFFD.
        resolved.DecoderFallback = options?.Fatal == true
            ? DecoderFallback.ExceptionFallback
            : new DecoderReplacementFallback("\uFFFD");
        _encoding = resolved;
        _decoder = resolved.GetDecoder();
        _ignoreBom = options?.IgnoreBom ?? false;
        IsFatal = options?.Fatal ?? false;
        _transform = new TransformStream(new Transformer
        {
            Transform = (chunk, controller) =>
            {
                Decode(chunk, controller, false);
                return Task.CompletedTask;
            },
            Flush = controller =>
            {
                Decode(Array.Empty<Byte>(), controller, true);
                return Task.CompletedTask;
            }
        });
    }

    [DomName("encoding")]
    public String Encoding => _encoding.WebName.ToLowerInvariant();

    [DomName("fatal")]
    public Boolean IsFatal { get; }

    [DomName("ignoreBOM")]
    public Boolean IgnoreBom => _ignoreBom;

    [DomName("readable")]
    public ReadableStream Readable => _transform.Readable;

    [DomName("writable")]
    public WritableStream Writable => _transform.Writable;

    private void Decode(Object? chunk, TransformStreamDefaultController controller, Boolean final)
    {
        var bytes = ToBytes(chunk);
        var offset = 0;
        var count = bytes.Length;

        if (!_bomChecked && !_ignoreBom)
        {
            var bom = GetBom();
            if (bom != null)
            {
                // Bytes withheld by earlier calls are prepended, so the mark is checked against
                // the joined start of the stream.
                if (_withheld.Length > 0)
                {
                    var joined = new Byte[_withheld.Length + bytes.Length];
                    Array.Copy(_withheld, joined, _withheld.Length);
                    Array.Copy(bytes, 0, joined, _withheld.Length, bytes.Length);
                    bytes = joined;
                    count = bytes.Length;
                    _withheld = Array.Empty<Byte>();
                }

                // Example with the three-byte mark: a first chunk holding only the mark's first
                // byte is withheld. A second chunk holding the other two mark bytes plus one more
                // joins to four bytes, and the full match sets offset 3 and count 1. On the final
                // call a partial match is not withheld but decoded as content.
                if (!final && bytes.Length < bom.Length && IsPrefix(bytes, bom, bytes.Length))
                {
                    // A prefix of the byte order mark may be the actual start
                    // of the content, so decoding is deferred until the next
                    // chunk or the end of the stream.
                    _withheld = bytes;
                    return;
                }

                _bomChecked = true;
                if (IsPrefix(bytes, bom, bom.Length))
                {
                    offset = bom.Length;
                    count -= bom.Length;
                }
            }
            else
            {
                _bomChecked = true;
            }
        }

        // The two spare slots give room beyond this chunk's estimate, since the decoder can also
        // emit characters for bytes it kept from the previous call.
        var chars = new Char[_encoding.GetMaxCharCount(count) + 2];
        var length = _decoder.GetChars(bytes, offset, count, chars, 0, final);

        if (length > 0)
        {
            controller.Enqueue(new String(chars, 0, length));
        }
    }

    /// <summary>
    /// Only three code pages have a mark here; any other encoding returns null, which marks the
    /// check done on the first call.
    /// </summary>
    private Byte[]? GetBom()
    {
        var codePage = _encoding.CodePage;

        if (codePage == 1200)
        {
            return Utf16LeBom;
        }

        if (codePage == 1201)
        {
            return Utf16BeBom;
        }

        if (codePage == 65001)
        {
            return Utf8Bom;
        }

        return null;
    }

    /// <summary>
    /// Compares at most the shorter of length and the mark's size, so a short buffer matching so
    /// far counts as a prefix; a buffer that ends before length is none.
    /// </summary>
    private static Boolean IsPrefix(Byte[] bytes, Byte[] bom, Int32 length)
    {
        for (var i = 0; i < length && i < bom.Length; i++)
        {
            if (i >= bytes.Length || bytes[i] != bom[i])
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// A byte array is used as given, while an ArraySegment is copied out into a new array of Count
    /// bytes. Anything else, null included, throws, and the TransformStream wrapper turns that into
    /// an error on the readable side.
    /// </summary>
    private static Byte[] ToBytes(Object? chunk)
    {
        if (chunk is Byte[] bytes)
        {
            return bytes;
        }

        if (chunk is ArraySegment<Byte> segment)
        {
            var copy = new Byte[segment.Count];
            Array.Copy(segment.Array!, segment.Offset, copy, 0, segment.Count);
            return copy;
        }

        throw new InvalidOperationException("The chunk is not binary data.");
    }
}
