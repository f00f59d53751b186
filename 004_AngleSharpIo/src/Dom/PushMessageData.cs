namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The data of a push message, read as bytes, a blob, JSON or UTF-8 text.
/// </summary>
[DomName("PushMessageData")]
[DomExposed("ServiceWorker")]
public sealed class PushMessageData
{
    private readonly Byte[] _data;

    /// <summary>
    /// Creates the message data over the received bytes, which are not copied.
    /// </summary>
    public PushMessageData(Byte[] data)
    {
        _data = data ?? Array.Empty<Byte>();
    }

    [DomName("arrayBuffer")]
    public Byte[] ArrayBuffer() => (Byte[])_data.Clone();

    [DomName("bytes")]
    public ArraySegment<Byte> Bytes() => new(ArrayBuffer());

    [DomName("blob")]
    public Blob Blob() => new(ArrayBuffer(), String.Empty);

    [DomName("json")]
    public Object? Json() => JsonReader.Parse(Text());

    [DomName("text")]
    public String Text() => Dom.Blob.Decode(_data);
}
