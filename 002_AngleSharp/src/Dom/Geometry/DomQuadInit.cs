namespace AngleSharp.Dom.Geometry;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The DOMQuadInit dictionary: the four corners, each an origin point with w 1 by default.
/// </summary>
[DomName("DOMQuadInit")]
public sealed class DomQuadInit
{
    /// <summary>
    /// Gets or sets the first corner.
    /// </summary>
    [DomName("p1")]
    public DomPointInit P1 { get; set; } = new();

    /// <summary>
    /// Gets or sets the second corner.
    /// </summary>
    [DomName("p2")]
    public DomPointInit P2 { get; set; } = new();

    /// <summary>
    /// Gets or sets the third corner.
    /// </summary>
    [DomName("p3")]
    public DomPointInit P3 { get; set; } = new();

    /// <summary>
    /// Gets or sets the fourth corner.
    /// </summary>
    [DomName("p4")]
    public DomPointInit P4 { get; set; } = new();
}
