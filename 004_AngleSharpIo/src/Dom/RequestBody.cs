/*
 * Turns a body of any accepted kind into a SerializedBody, which is a stream plus an optional
 * content type. Serialize picks a case by the body's runtime type. Form data and search parameters
 * get their matching content type, while streams, byte arrays and plain text get none and leave
 * the type to the caller. FormData is first converted to a FormDataSet and handled by a recursive
 * call.
 */
using AngleSharp.Dom;
using AngleSharp.Html;
using System;
using System.IO;
using System.Text;

namespace AngleSharp.Io.Dom;

internal readonly struct SerializedBody
{
    public static readonly SerializedBody Empty = new(Stream.Null);

    public SerializedBody(Stream content, String? contentType = null)
    {
        // A null stream becomes Stream.Null, so a constructed body always has a stream to read.
        Content = content ?? Stream.Null;
        ContentType = contentType;
    }

    public Stream Content { get; }

    public String? ContentType { get; }
}

internal static class RequestBody
{
    public static SerializedBody Serialize(Object? body)
    {
        if (body == null)
            return SerializedBody.Empty;

        switch (body)
        {
            case Stream stream:
                // Rewinds a seekable stream so all of it is sent even if it was read before; a
                // non-seekable stream is used from where it stands.
                if (stream.CanSeek)
                    stream.Seek(0, SeekOrigin.Begin);

                return new SerializedBody(stream);

            case Byte[] bytes:
                return new SerializedBody(new MemoryStream(bytes));

            // The stream covers only Count bytes from Offset and is not writable; a default
            // segment with no array falls through to the default case.
            case ArraySegment<Byte> segment when segment.Array != null:
                return new SerializedBody(new MemoryStream(
                    segment.Array,
                    segment.Offset,
                    segment.Count,
                    false));

            case FormData formData:
                return Serialize(formData.ToDataSet());

            case FormDataSet dataSet:
            {
                var stream = dataSet.AsMultipart(encoding: Encoding.UTF8);
                var type = $"multipart/form-data; boundary={dataSet.Boundary}";
                return new SerializedBody(stream, type);
            }

            case UrlSearchParams parameters:
            {
                var data = parameters.ToString()!;
                return new SerializedBody(
                    new MemoryStream(Encoding.UTF8.GetBytes(data)),
                    "application/x-www-form-urlencoded;charset=UTF-8");
            }

            case ReadableStream readableStream:
                return new SerializedBody(new ReadableStreamContentStream(readableStream));

            case IBlob blob when blob.Body != null:
            {
                var stream = blob.Body;
                if (stream.CanSeek)
                    stream.Seek(0, SeekOrigin.Begin);

                return new SerializedBody(stream, String.IsNullOrEmpty(blob.Type) ? null : blob.Type);
            }

            default:
            {
                // Anything else, strings included, is sent as UTF-8 text with no content type.
                var text = body.ToString()!;
                return new SerializedBody(new MemoryStream(Encoding.UTF8.GetBytes(text)));
            }
        }
    }
}
