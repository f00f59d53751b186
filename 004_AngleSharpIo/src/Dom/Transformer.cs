namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The callbacks of a TransformStream; any of them may be left out.
/// </summary>
[DomName("Transformer")]
public sealed class Transformer
{
    [DomName("start")]
    public TransformerCallback? Start { get; set; }

    [DomName("transform")]
    public TransformerTransformCallback? Transform { get; set; }

    [DomName("flush")]
    public TransformerCallback? Flush { get; set; }
}

/// <summary>
/// The high-water mark of a stream's queue and how a chunk is measured against it.
/// </summary>
[DomName("QueuingStrategy")]
public sealed class QueuingStrategy
{
    [DomName("highWaterMark")]
    public Double? HighWaterMark { get; set; }

    [DomName("size")]
    public QueuingStrategySizeCallback? Size { get; set; }
}
