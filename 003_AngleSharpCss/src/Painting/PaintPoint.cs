/*
 * Immutable pair of coordinates, as produced when a matrix maps a point.
 */
namespace AngleSharp.Css.Painting;

/// <summary>
/// Two-dimensional coordinate.
/// </summary>
internal readonly struct PaintPoint
{
    public PaintPoint(double x, double y)
    {
        X = x;
        Y = y;
    }

    public double X { get; }

    public double Y { get; }
}
