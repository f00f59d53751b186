namespace AngleSharp.Dom.Geometry;

using AngleSharp.Attributes;
using System;

/// <summary>
/// A point in homogeneous coordinates (x, y, z, w), as a DOMQuad's corners give it.
/// </summary>
[DomName("DOMPoint")]
[DomName("SVGPoint")]
public sealed class DomPoint : DomPointReadOnly, IDomPoint
{
    /// <summary>
    /// Creates a point from its coordinates.
    /// </summary>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    /// <param name="z">The z coordinate.</param>
    /// <param name="w">The w coordinate.</param>
    [DomConstructor]
    public DomPoint(Double x = 0.0, Double y = 0.0, Double z = 0.0, Double w = 1.0)
        : base(x, y, z, w)
    {
    }

    /// <summary>
    /// Creates a point from the dictionary; null counts as an empty one, the origin with w 1.
    /// </summary>
    /// <param name="other">The dictionary, if any.</param>
    /// <returns>The new point.</returns>
    [DomName("fromPoint")]
    public static new DomPoint FromPoint(DomPointInit? other) =>
        new(other?.X ?? 0.0, other?.Y ?? 0.0, other?.Z ?? 0.0, other?.W ?? 1.0);
}
