namespace AngleSharp.Dom.Geometry;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The DOMPointInit dictionary. A missing member keeps its default: 0 for x, y and z, and 1
/// for w.
/// </summary>
[DomName("DOMPointInit")]
public sealed class DomPointInit
{
    /// <summary>
    /// Gets or sets the x coordinate.
    /// </summary>
    [DomName("x")]
    public Double X { get; set; }

    /// <summary>
    /// Gets or sets the y coordinate.
    /// </summary>
    [DomName("y")]
    public Double Y { get; set; }

    /// <summary>
    /// Gets or sets the z coordinate.
    /// </summary>
    [DomName("z")]
    public Double Z { get; set; }

    /// <summary>
    /// Gets or sets the w coordinate.
    /// </summary>
    [DomName("w")]
    public Double W { get; set; } = 1.0;
}
