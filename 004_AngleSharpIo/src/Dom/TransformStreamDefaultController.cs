/*
 * Gives transform and flush callbacks a handle on their TransformStream, and each member forwards
 * to it. Enqueue applies the gate, error fails both sides, and terminate closes the readable side
 * while erroring the writable one.
 */
namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using System;

[DomName("TransformStreamDefaultController"), DomExposed("Window"), DomExposed("Worker")]
public sealed class TransformStreamDefaultController
{
    private readonly TransformStream _stream;

    internal TransformStreamDefaultController(TransformStream stream)
    {
        _stream = stream;
    }

    [DomName("desiredSize")]
    public Double? DesiredSize => _stream.GetDesiredSize();

    [DomName("enqueue")]
    public void Enqueue(Object? chunk = null)
    {
        _stream.Enqueue(chunk);
    }

    [DomName("error")]
    public void Error(Object? reason = null)
    {
        _stream.ErrorBoth(reason);
    }

    [DomName("terminate")]
    public void Terminate()
    {
        _stream.Terminate();
    }
}
