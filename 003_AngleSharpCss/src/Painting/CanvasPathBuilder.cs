namespace AngleSharp.Css.Painting;

using AngleSharp.Dom;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Records commands and geometry for path-producing canvas operations.
/// </summary>
internal sealed class CanvasPathBuilder
{
    #region Fields

    /// <summary>
    /// Shared with the owning context, so every recorded path operation lands in the same ordered
    /// history as the other drawing commands.
    /// </summary>
    private readonly List<PaintCommand> _commands;

    #endregion

    #region ctor

    /// <summary>
    /// Creates a new path builder.
    /// </summary>
    /// <param name="commands">The command history.</param>
    /// <param name="geometry">The geometry for draw and clip operations.</param>
    public CanvasPathBuilder(List<PaintCommand> commands, PathGeometry geometry)
    {
        _commands = commands;
        Geometry = geometry;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the current geometry.
    /// </summary>
    public PathGeometry Geometry { get; }

    #endregion

    #region Methods

    /// <summary>
    /// Closes the active subpath.
    /// </summary>
    public void ClosePath()
    {
        Geometry.ClosePath();
        Record("closePath");
    }

    /// <summary>
    /// Starts a subpath.
    /// </summary>
    /// <param name="x">The horizontal coordinate.</param>
    /// <param name="y">The vertical coordinate.</param>
    /// <param name="m">The transform that was current when the operation was called.</param>
    public void MoveTo(double x, double y, PaintMatrix m)
    {
        // Non-finite coordinates make the call a silent no-op: nothing is added to the geometry
        // and nothing is recorded.
        if (Finite(x, y))
        {
            // Points are transformed now, with the matrix current at call time, so later transform
            // changes do not move geometry already added.
            Geometry.MoveTo(m.Apply(x, y));
            // The command keeps the untransformed arguments as passed by the caller, while the
            // geometry holds device-space points.
            Record("moveTo", x, y);
        }
    }

    /// <summary>
    /// Adds a line segment.
    /// </summary>
    /// <param name="x">The horizontal coordinate.</param>
    /// <param name="y">The vertical coordinate.</param>
    /// <param name="m">The transform that was current when the operation was called.</param>
    public void LineTo(double x, double y, PaintMatrix m)
    {
        if (Finite(x, y))
        {
            Geometry.LineTo(m.Apply(x, y));
            Record("lineTo", x, y);
        }
    }

    /// <summary>
    /// Adds a quadratic curve.
    /// </summary>
    /// <param name="cpx">Control-point x.</param>
    /// <param name="cpy">Control-point y.</param>
    /// <param name="x">End x.</param>
    /// <param name="y">End y.</param>
    /// <param name="m">The transform that was current when the operation was called.</param>
    public void QuadraticCurveTo(double cpx, double cpy, double x, double y, PaintMatrix m)
    {
        if (Finite(cpx, cpy, x, y))
        {
            Geometry.QuadraticCurveTo(m.Apply(cpx, cpy), m.Apply(x, y));
            Record("quadraticCurveTo", cpx, cpy, x, y);
        }
    }

    /// <summary>
    /// Adds a cubic Bézier curve.
    /// </summary>
    /// <param name="cp1x">First control x.</param>
    /// <param name="cp1y">First control y.</param>
    /// <param name="cp2x">Second control x.</param>
    /// <param name="cp2y">Second control y.</param>
    /// <param name="x">End x.</param>
    /// <param name="y">End y.</param>
    /// <param name="m">The transform that was current when the operation was called.</param>
    public void BezierCurveTo(
        Double cp1x, Double cp1y,
        Double cp2x, Double cp2y,
        Double x, Double y, PaintMatrix m)
    {
        if (Finite(cp1x, cp1y, cp2x, cp2y, x, y))
        {
            Geometry.BezierCurveTo(
                m.Apply(cp1x, cp1y),
                m.Apply(cp2x, cp2y),
                m.Apply(x, y));
            Record("bezierCurveTo", cp1x, cp1y, cp2x, cp2y, x, y);
        }
    }

    /// <summary>
    /// Appends the canvas arcTo path.
    /// </summary>
    public void ArcTo(
        Double x1, Double y1,
        Double x2, Double y2,
        Double radius, PaintMatrix m)
    {
        // The finiteness check runs before the radius check, so a NaN radius is ignored rather
        // than rejected.
        if (Finite(x1, y1, x2, y2, radius))
        {
            // A negative finite radius throws an IndexSizeError and leaves both geometry and
            // command history unchanged.
            if (radius < 0.0)
            {
                throw new DomException(DomError.IndexSize);
            }

            // The raw values and the matrix are handed over because the arc construction depends
            // on the untransformed corner points.
            Geometry.ArcTo(x1, y1, x2, y2, radius, m);
            Record("arcTo", x1, y1, x2, y2, radius);
        }
    }

    /// <summary>
    /// Adds a rectangular subpath.
    /// </summary>
    public void Rect(
        Double x, Double y,
        Double w, Double h, PaintMatrix m)
    {
        if (Finite(x, y, w, h))
        {
            Geometry.Rect(x, y, w, h, m);
            Record("rect", x, y, w, h);
        }
    }

    /// <summary>
    /// Adds an N-gon rounded rectangle subpath.
    /// </summary>
    public void RoundRect(
        Double x, Double y, Double w, Double h,
        Double[] radii, PaintMatrix m)
    {
        // A null radii array is treated as a single zero radius, giving square corners.
        radii ??= [0d];
        // The count check runs before the finiteness check, so a wrong count throws even when a
        // coordinate is NaN.
        if (radii.Length < 1 || radii.Length > 4)
        {
            throw new ArgumentOutOfRangeException(nameof(radii), "Between one and four radii are required.");
        }

        // Any non-finite coordinate or radius makes the whole call a no-op, matching the other
        // path methods.
        if (!Finite(x, y, w, h) || !Finite(radii))
        {
            return;
        }

        if (radii.Any(radius => radius < 0.0))
        {
            throw new ArgumentOutOfRangeException(nameof(radii), "A radius must not be negative.");
        }

        // Short lists expand the way CSS border-radius shorthands do; for example [5, 10] becomes
        // [5, 10, 5, 10] and [1, 2, 3] becomes [1, 2, 3, 2].
        Double[] expanded = radii.Length switch {
            1 => [radii[0], radii[0], radii[0], radii[0]],
            2 => [radii[0], radii[1], radii[0], radii[1]],
            3 => [radii[0], radii[1], radii[2], radii[1]],
            _ => [radii[0], radii[1], radii[2], radii[3]],
        };

        Geometry.RoundRect(x, y, w, h, expanded, m);
        // The caller's original radii are recorded, not the expanded four, and the array is cloned
        // so later changes by the caller cannot alter the history.
        Record("roundRect", x, y, w, h, (Double[])radii.Clone());
    }

    /// <summary>
    /// Appends a circular arc, including a lineTo when a current point exists.
    /// </summary>
    public void Arc(
        Double x, Double y,
        Double radius,
        Double startAngle, Double endAngle,
        Boolean counterclockwise, PaintMatrix m)
    {
        if (Finite(x, y, radius, startAngle, endAngle))
        {
            if (radius < 0.0)
            {
                throw new DomException(DomError.IndexSize);
            }

            // A circle is drawn as an unrotated ellipse with equal radii, so arc and ellipse share
            // one code path.
            Geometry.Ellipse(x, y, radius, radius, 0.0, startAngle, endAngle, counterclockwise, m);
            Record("arc", x, y, radius, startAngle, endAngle, counterclockwise);
        }
    }

    /// <summary>
    /// Appends an elliptical arc, including a lineTo when a current point exists.
    /// </summary>
    public void Ellipse(
        Double x, Double y,
        Double radiusX, Double radiusY,
        Double rotation,
        Double startAngle, Double endAngle,
        Boolean counterclockwise, PaintMatrix m)
    {
        if (Finite(x, y, radiusX, radiusY, rotation, startAngle, endAngle))
        {
            if (radiusX < 0.0 || radiusY < 0.0)
            {
                throw new DomException(DomError.IndexSize);
            }

            Geometry.Ellipse(
                x, y, radiusX, radiusY, rotation, startAngle, endAngle, counterclockwise, m);
            Record("ellipse", x, y, radiusX, radiusY, rotation, startAngle, endAngle, counterclockwise);
        }
    }

    private void Record(String name, params Object[] arguments) =>
        _commands.Add(new PaintCommand(name, arguments));

    /// <summary>
    /// Returns true for an empty list; this is used as the canvas rule that drops calls with NaN or
    /// infinite arguments.
    /// </summary>
    public static Boolean Finite(params Double[] values)
    {
        foreach (var value in values)
        {
            if (Double.IsNaN(value) || Double.IsInfinity(value))
            {
                return false;
            }
        }

        return true;
    }

    #endregion
}
