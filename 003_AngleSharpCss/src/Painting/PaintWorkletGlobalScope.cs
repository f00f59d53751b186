namespace AngleSharp.Css.Painting;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// The global scope of a paint worklet.
/// </summary>
[DomName("PaintWorkletGlobalScope")]
public sealed class PaintWorkletGlobalScope
{
    #region ctor

    internal PaintWorkletGlobalScope(PaintWorklet worklet)
    {
        Worklet = worklet;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Delegates to the owning worklet, sharing its registrations and its ratio.
    /// </summary>
    public PaintWorklet Worklet { get; }

    public IDocument Document => Worklet.Document;

    /// <summary>
    /// Gets the paint worklet scope's device pixel ratio.
    /// </summary>
    [DomName("devicePixelRatio")]
    public Double DevicePixelRatio => Worklet.DevicePixelRatio;

    #endregion

    #region Methods

    /// <summary>
    /// Registers a paint definition under the supplied name.
    /// </summary>
    [DomName("registerPaint")]
    public void RegisterPaint(String name, IPaintDefinition definition)
    {
        Worklet.RegisterPaint(name, definition);
    }

    #endregion
}
