/*
 * Lets the sink callbacks error their WritableStream: Error forwards to ErrorInternal, which has
 * no effect once the stream is closed or errored.
 */
namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using System;

[DomName("WritableStreamDefaultController"), DomExposed("Window"), DomExposed("Worker")]
public sealed class WritableStreamDefaultController
{
    private readonly WritableStream _stream;

    internal WritableStreamDefaultController(WritableStream stream)
    {
        _stream = stream;
    }

    [DomName("error")]
    public void Error(Object? reason = null)
    {
        _stream.ErrorInternal(reason);
    }
}
