using System;
using System.Threading.Tasks;
using AngleSharp.Attributes;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the tasks which revolve around the underlying transformer.
    /// </summary>
    public delegate Task TransformerCallback(TransformStreamDefaultController controller);

    /// <summary>
    /// Defines the tasks which revolve around the underlying transformer.
    /// </summary>
    public delegate Task TransformerTransformCallback(Object chunk, TransformStreamDefaultController controller);
}
