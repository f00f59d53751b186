namespace AngleSharp.Css;

using System;

/// <summary>
/// The device that a document is shown on: media queries, viewport units and the device pixel
/// ratio are evaluated against it. A host hands it in as a service of the context.
/// </summary>
public interface IRenderDevice
{
    /// <summary>Gets the resolution in dots per inch; 96 is a device pixel ratio of 1.</summary>
    Int32 Resolution { get; }

    /// <summary>Gets the width of the viewport in CSS pixels.</summary>
    Int32 ViewPortWidth { get; }

    /// <summary>Gets the height of the viewport in CSS pixels.</summary>
    Int32 ViewPortHeight { get; }
}

/// <summary>
/// The device used when the context hands in none: a 1024×768 screen at 96 dpi.
/// </summary>
public sealed class DefaultRenderDevice : IRenderDevice
{
    /// <inheritdoc />
    public Int32 Resolution { get; set; } = 96;

    /// <inheritdoc />
    public Int32 ViewPortWidth { get; set; } = 1024;

    /// <inheritdoc />
    public Int32 ViewPortHeight { get; set; } = 768;
}
