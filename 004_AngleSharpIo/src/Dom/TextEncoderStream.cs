/*
 * Encodes written chunks into UTF-8 byte segments through a TransformStream. A string is used
 * directly, any other chunk goes through ToString, and null becomes empty text. One Encoder spans
 * the stream, so a surrogate pair split across chunks is joined, and the flush call encodes
 * whatever it still holds.
 */
namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using System;
using System.Text;
using System.Threading.Tasks;

[DomName("TextEncoderStream"), DomExposed("Window"), DomExposed("Worker")]
public sealed class TextEncoderStream
{
    private readonly TransformStream _transform;
    private readonly Encoder _encoder;

    [DomConstructor]
    public TextEncoderStream()
    {
        _encoder = System.Text.Encoding.UTF8.GetEncoder();
        _transform = new TransformStream(new Transformer
        {
            Transform = (chunk, controller) =>
            {
                var text = (chunk as String) ?? chunk?.ToString() ?? String.Empty;
                Encode(text.ToCharArray(), controller, false);
                return Task.CompletedTask;
            },
            Flush = controller =>
            {
                Encode(Array.Empty<Char>(), controller, true);
                return Task.CompletedTask;
            }
        });
    }

    [DomName("encoding")]
    public String Encoding => "utf-8";

    [DomName("readable")]
    public ReadableStream Readable => _transform.Readable;

    [DomName("writable")]
    public WritableStream Writable => _transform.Writable;

    private void Encode(Char[] chars, TransformStreamDefaultController controller, Boolean final)
    {
        // The four extra bytes leave room for output from a character kept from the previous
        // chunk; an empty result enqueues nothing.
        var bytes = new Byte[System.Text.Encoding.UTF8.GetMaxByteCount(chars.Length) + 4];
        var length = _encoder.GetBytes(chars, 0, chars.Length, bytes, 0, final);

        if (length > 0)
        {
            controller.Enqueue(new ArraySegment<Byte>(bytes, 0, length));
        }
    }
}
