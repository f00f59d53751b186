namespace AngleSharp.Css.Painting
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using AngleSharp.Attributes;
    using AngleSharp.Css.TypedOm;
    using AngleSharp.Dom;

    /// <summary>
    /// Represents a serializable path, as defined by the HTML Canvas Path2D API.
    /// </summary>
    [DomName("Path2D")]
    public sealed class Path2D : ICanvasPath
    {
        private readonly List<PaintCommand> _commands;
        private readonly CanvasPathBuilder _builder;

        /// <summary>
        /// Constructs an empty path.
        /// </summary>
        [DomConstructor]
        public Path2D()
        {
            _commands = new List<PaintCommand>();
            _builder = new CanvasPathBuilder(_commands, new PathGeometry());
        }

        /// <summary>
        /// Constructs a duplicate of a path.
        /// </summary>
        /// <param name="path">The path to duplicate.</param>
        [DomConstructor]
        public Path2D(Path2D path)
        {
            if (path is null)
            {
                throw new ArgumentNullException(nameof(path));
            }

            // The copy shares no list or geometry with the source, so later edits to either path
            // leave the other unchanged.
            _commands = new List<PaintCommand>(path._commands);
            // Geometry is cloned rather than rebuilt from the commands, because the command list
            // does not hold enough to replay the flattened points.
            _builder = new CanvasPathBuilder(_commands, path.Geometry.Clone());
        }

        /// <summary>
        /// Constructs a path from SVG path data.
        /// </summary>
        /// <param name="d">The SVG path data.</param>
        [DomConstructor]
        public Path2D(string d)
            : this()
        {
            if (d is null)
            {
                throw new ArgumentNullException(nameof(d));
            }

            // The SVG data is only recorded as a command; no geometry is built from it, so
            // containment tests on this path see it as empty.
            _commands.Add(new PaintCommand("d", d));
        }

        /// <summary>
        /// Gets the serialized path operations.
        /// </summary>
        public IReadOnlyList<PaintCommand> Commands => _commands;

        /// <summary>
        /// Exposed internally so the recording context can test containment against this path's
        /// flattened points.
        /// </summary>
        internal PathGeometry Geometry => _builder.Geometry;

        /// <summary>
        /// Adds the subpaths of another path to this path.
        /// </summary>
        /// <param name="path">The path to add.</param>
        [DomName("addPath")]
        public void AddPath(Path2D path)
        {
            if (path is null)
            {
                throw new ArgumentNullException(nameof(path));
            }

            // The other path's points are appended untransformed, since Path2D builds all its
            // geometry in its own untransformed space.
            Geometry.Append(path.Geometry, PaintMatrix.Identity);
            // A snapshot copy is recorded so later changes to the added path do not alter this
            // recording.
            _commands.Add(new PaintCommand("addPath", new Path2D(path)));
        }

        /// <see cref="ICanvasPath.ClosePath"/>
        public void ClosePath() => _builder.ClosePath();

        /// <see cref="ICanvasPath.MoveTo(double, double)"/>
        public void MoveTo(double x, double y) => _builder.MoveTo(x, y, PaintMatrix.Identity);

        /// <see cref="ICanvasPath.LineTo(double, double)"/>
        public void LineTo(double x, double y) => _builder.LineTo(x, y, PaintMatrix.Identity);

        /// <see cref="ICanvasPath.QuadraticCurveTo(double, double, double, double)"/>
        public void QuadraticCurveTo(double cpx, double cpy, double x, double y) =>
            _builder.QuadraticCurveTo(cpx, cpy, x, y, PaintMatrix.Identity);

        /// <see cref="ICanvasPath.BezierCurveTo(double, double, double, double, double, double)"/>
        public void BezierCurveTo(
            double cp1x,
            double cp1y,
            double cp2x,
            double cp2y,
            double x,
            double y) => _builder.BezierCurveTo(cp1x, cp1y, cp2x, cp2y, x, y, PaintMatrix.Identity);

        /// <see cref="ICanvasPath.ArcTo(double, double, double, double, double)"/>
        public void ArcTo(double x1, double y1, double x2, double y2, double radius) =>
            _builder.ArcTo(x1, y1, x2, y2, radius, PaintMatrix.Identity);

        /// <see cref="ICanvasPath.Rect(double, double, double, double)"/>
        public void Rect(double x, double y, double w, double h) =>
            _builder.Rect(x, y, w, h, PaintMatrix.Identity);

        /// <see cref="ICanvasPath.RoundRect(double, double, double, double, double[])"/>
        public void RoundRect(double x, double y, double w, double h, params double[] radii) =>
            _builder.RoundRect(x, y, w, h, radii, PaintMatrix.Identity);

        /// <see cref="ICanvasPath.Arc(double, double, double, double, double, bool)"/>
        public void Arc(
            double x,
            double y,
            double radius,
            double startAngle,
            double endAngle,
            bool counterclockwise = false) =>
            _builder.Arc(x, y, radius, startAngle, endAngle, counterclockwise, PaintMatrix.Identity);

        /// <see cref="ICanvasPath.Ellipse(double, double, double, double, double, double, double, bool)"/>
        public void Ellipse(
            double x,
            double y,
            double radiusX,
            double radiusY,
            double rotation,
            double startAngle,
            double endAngle,
            bool counterclockwise = false) =>
            _builder.Ellipse(
                x,
                y,
                radiusX,
                radiusY,
                rotation,
                startAngle,
                endAngle,
                counterclockwise,
                PaintMatrix.Identity);

        /// <inheritdoc />
        public override string ToString() => "Path2D(" + string.Join(", ", _commands) + ")";
    }
}
