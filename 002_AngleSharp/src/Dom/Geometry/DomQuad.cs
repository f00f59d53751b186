namespace AngleSharp.Dom.Geometry;

using AngleSharp.Attributes;
using System;

/// <summary>
/// A quadrilateral given by four points, e.g. a rectangle after a transformation.
/// </summary>
[DomName("DOMQuad")]
public sealed class DomQuad
{
    readonly DomPoint _p1;
    readonly DomPoint _p2;
    readonly DomPoint _p3;
    readonly DomPoint _p4;

    /// <summary>
    /// Creates a quad from four point dictionaries; a null one is the origin with w 1.
    /// </summary>
    /// <param name="p1">The first corner.</param>
    /// <param name="p2">The second corner.</param>
    /// <param name="p3">The third corner.</param>
    /// <param name="p4">The fourth corner.</param>
    [DomConstructor]
    public DomQuad(DomPointInit? p1, DomPointInit? p2, DomPointInit? p3, DomPointInit? p4)
        : this(DomPoint.FromPoint(p1), DomPoint.FromPoint(p2), DomPoint.FromPoint(p3), DomPoint.FromPoint(p4))
    {
    }

    DomQuad(DomPoint p1, DomPoint p2, DomPoint p3, DomPoint p4)
    {
        _p1 = p1;
        _p2 = p2;
        _p3 = p3;
        _p4 = p4;
    }

    /// <summary>
    /// Creates the quad of a rectangle, its corners going clockwise from (x, y).
    /// </summary>
    /// <param name="other">The rectangle dictionary; null is the empty rectangle.</param>
    /// <returns>The new quad.</returns>
    [DomName("fromRect")]
    public static DomQuad FromRect(DomRectInit? other)
    {
        var x = other?.X ?? 0.0;
        var y = other?.Y ?? 0.0;
        var right = x + (other?.Width ?? 0.0);
        var bottom = y + (other?.Height ?? 0.0);
        return new(new DomPoint(x, y), new DomPoint(right, y), new DomPoint(right, bottom), new DomPoint(x, bottom));
    }

    /// <summary>
    /// Creates a quad from the corners of the dictionary.
    /// </summary>
    /// <param name="other">The quad dictionary; null gives four origin points.</param>
    /// <returns>The new quad.</returns>
    [DomName("fromQuad")]
    public static DomQuad FromQuad(DomQuadInit? other) =>
        new(other?.P1, other?.P2, other?.P3, other?.P4);

    /// <summary>
    /// Gets the first corner.
    /// </summary>
    [DomName("p1")]
    public IDomPoint P1 => _p1;

    /// <summary>
    /// Gets the second corner.
    /// </summary>
    [DomName("p2")]
    public IDomPoint P2 => _p2;

    /// <summary>
    /// Gets the third corner.
    /// </summary>
    [DomName("p3")]
    public IDomPoint P3 => _p3;

    /// <summary>
    /// Gets the fourth corner.
    /// </summary>
    [DomName("p4")]
    public IDomPoint P4 => _p4;

    /// <summary>
    /// Gets the smallest rectangle holding the x and y of all four corners (z and w are
    /// ignored). A NaN coordinate makes the matching edges NaN.
    /// </summary>
    /// <returns>The bounding rectangle.</returns>
    [DomName("getBounds")]
    public DomRect GetBounds()
    {
        var left = Math.Min(Math.Min(_p1.X, _p2.X), Math.Min(_p3.X, _p4.X));
        var top = Math.Min(Math.Min(_p1.Y, _p2.Y), Math.Min(_p3.Y, _p4.Y));
        var right = Math.Max(Math.Max(_p1.X, _p2.X), Math.Max(_p3.X, _p4.X));
        var bottom = Math.Max(Math.Max(_p1.Y, _p2.Y), Math.Max(_p3.Y, _p4.Y));
        return new(left, top, right - left, bottom - top);
    }
}
