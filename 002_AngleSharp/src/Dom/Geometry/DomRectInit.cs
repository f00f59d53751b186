namespace AngleSharp.Dom.Geometry;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The DOMRectInit dictionary; every member defaults to 0.
/// </summary>
[DomName("DOMRectInit")]
public sealed class DomRectInit
{
    /// <summary>
    /// Gets or sets the x coordinate of the origin.
    /// </summary>
    [DomName("x")]
    public Double X { get; set; }

    /// <summary>
    /// Gets or sets the y coordinate of the origin.
    /// </summary>
    [DomName("y")]
    public Double Y { get; set; }

    /// <summary>
    /// Gets or sets the width, which may be negative.
    /// </summary>
    [DomName("width")]
    public Double Width { get; set; }

    /// <summary>
    /// Gets or sets the height, which may be negative.
    /// </summary>
    [DomName("height")]
    public Double Height { get; set; }
}
