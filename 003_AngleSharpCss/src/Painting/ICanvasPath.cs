namespace AngleSharp.Css.Painting;

using System;

/// <summary>
/// The path methods that a paint rendering context and a Path2D share.
/// </summary>
public interface ICanvasPath
{
    /// <summary>
    /// Closes the current subpath with a line back to its start.
    /// </summary>
    void ClosePath();

    /// <summary>
    /// Starts a new subpath at the given point.
    /// </summary>
    void MoveTo(Double x, Double y);

    /// <summary>
    /// Adds a straight line to the given point.
    /// </summary>
    void LineTo(Double x, Double y);

    /// <summary>
    /// Adds a quadratic Bézier curve with one control point.
    /// </summary>
    void QuadraticCurveTo(Double cpx, Double cpy, Double x, Double y);

    /// <summary>
    /// Adds a cubic Bézier curve with two control points.
    /// </summary>
    void BezierCurveTo(Double cp1x, Double cp1y, Double cp2x, Double cp2y, Double x, Double y);

    /// <summary>
    /// Adds an arc of the given radius between the two tangent lines.
    /// </summary>
    void ArcTo(Double x1, Double y1, Double x2, Double y2, Double radius);

    /// <summary>
    /// Adds a closed rectangle subpath.
    /// </summary>
    void Rect(Double x, Double y, Double w, Double h);

    /// <summary>
    /// Adds a closed rectangle subpath with rounded corners.
    /// </summary>
    void RoundRect(Double x, Double y, Double w, Double h, params Double[] radii);

    /// <summary>
    /// Adds a circular arc around the given centre.
    /// </summary>
    void Arc(Double x, Double y, Double radius, Double startAngle, Double endAngle, Boolean counterclockwise = false);

    /// <summary>
    /// Adds an elliptical arc around the given centre.
    /// </summary>
    void Ellipse(Double x, Double y, Double radiusX, Double radiusY, Double rotation, Double startAngle, Double endAngle, Boolean counterclockwise = false);
}
