namespace AngleSharp.Css.Painting;

using AngleSharp.Css.Values;
using AngleSharp.Dom;
using System;

/// <summary>
/// The device independent paint source materialized for <c>paint()</c>.
/// </summary>
public sealed class PaintImage
{
    #region ctor

    /// <summary>
    /// The context is the one the definition drew into, so the image carries its recorded commands.
    /// </summary>
    internal PaintImage(CssPaintValue source, PaintSize size, Double devicePixelRatio, IPaintRenderingContext2D context)
    {
        Source = source;
        Size = size;
        // Stored with the result because the ratio can change between runs.
        DevicePixelRatio = devicePixelRatio;
        Context = context;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the source of this paint value.
    /// </summary>
    public CssPaintValue Source { get; }

    /// <summary>
    /// Gets the name of the paint definition.
    /// </summary>
    public String Name => Source.PainterName;

    /// <summary>
    /// Gets the image size used when the paint was run.
    /// </summary>
    public PaintSize Size { get; }

    /// <summary>
    /// Gets the device-pixel-ratio.
    /// </summary>
    public Double DevicePixelRatio { get; }

    /// <summary>
    /// Gets the recorded paint context.
    /// </summary>
    public IPaintRenderingContext2D Context { get; }

    #endregion
}
