namespace AngleSharp.Dom.Geometry;

using AngleSharp.Attributes;
using System;

/// <summary>
/// A rectangle given by its origin and size, e.g. the bounds of a DOMQuad.
/// </summary>
[DomName("DOMRect")]
[DomName("SVGRect")]
public sealed class DomRect : DomRectReadOnly
{
    /// <summary>
    /// Creates a rectangle from its origin and size.
    /// </summary>
    /// <param name="x">The x coordinate of the origin.</param>
    /// <param name="y">The y coordinate of the origin.</param>
    /// <param name="width">The width.</param>
    /// <param name="height">The height.</param>
    [DomConstructor]
    public DomRect(Double x = 0.0, Double y = 0.0, Double width = 0.0, Double height = 0.0)
        : base(x, y, width, height)
    {
    }

    /// <summary>
    /// Creates a rectangle from the dictionary; null counts as an empty one.
    /// </summary>
    /// <param name="other">The dictionary, if any.</param>
    /// <returns>The new rectangle.</returns>
    [DomName("fromRect")]
    public static new DomRect FromRect(DomRectInit? other) =>
        new(other?.X ?? 0.0, other?.Y ?? 0.0, other?.Width ?? 0.0, other?.Height ?? 0.0);
}
