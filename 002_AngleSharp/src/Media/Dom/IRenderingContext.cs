namespace AngleSharp.Media.Dom;

using AngleSharp.Attributes;

/// <summary>
/// A context for drawing on a canvas.
/// </summary>
[DomName("RenderingContext")]
public interface IRenderingContext
{
}
