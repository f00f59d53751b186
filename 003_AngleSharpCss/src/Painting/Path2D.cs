namespace AngleSharp.Css.Painting
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using AngleSharp.Attributes;
    using AngleSharp.Css.TypedOm;
    using AngleSharp.Dom;

    /// <summary>
    /// Represents a serializable path, as defined by the HTML Canvas Path2D API.
    /// </summary>
    [DomName("Path2D")]
    public sealed class Path2D : ICanvasPath
    {
        /// <summary>
        /// The numbers that each command of SVG path data takes, and how a number and an arc's
        /// flag are read.
        /// </summary>
        private static readonly Dictionary<char, int> PathArity = new() { ['M'] = 2, ['L'] = 2, ['H'] = 1, ['V'] = 1, ['C'] = 6, ['S'] = 4, ['Q'] = 4, ['T'] = 2, ['A'] = 7, ['Z'] = 0 };
        private static readonly Regex PathNumber = new(@"\G[ \t\r\n]*(,[ \t\r\n]*)?([+-]?(\d+\.?\d*|\.\d+)([eE][+-]?\d+)?)");
        private static readonly Regex PathFlag = new(@"\G[ \t\r\n]*(,[ \t\r\n]*)?([01])");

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

            Build(d);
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

        /// <summary>
        /// Builds the path from SVG path data (M, L, H, V, C, S, Q, T, A and Z, absolute or
        /// relative), up to the first error as the SVG grammar's error handling says.
        /// </summary>
        private void Build(string d)
        {
            var command = '\0';
            var last = '\0';
            double x = 0, y = 0, sx = 0, sy = 0, qx = 0, qy = 0;
            var i = 0;

            while (true)
            {
                while (i < d.Length && d[i] is ' ' or '\t' or '\r' or '\n')
                {
                    i++;
                }

                var letter = i < d.Length && char.IsLetter(d[i]);

                if (i == d.Length || (letter ? !PathArity.ContainsKey(char.ToUpperInvariant(d[i])) || (command == '\0' && d[i] is not 'M' and not 'm') : command is '\0' or 'Z' or 'z'))
                {
                    return;
                }

                command = letter ? d[i++] : command;
                var upper = char.ToUpperInvariant(command);
                var relative = command != upper;
                var a = new double[PathArity[upper]];

                for (var k = 0; k < a.Length; k++)
                {
                    // A comma may stand between the numbers, but not right after the letter.
                    var match = (upper == 'A' && k is 3 or 4 ? PathFlag : PathNumber).Match(d, i);

                    if (!match.Success || (letter && k == 0 && match.Groups[1].Success))
                    {
                        return;
                    }

                    a[k] = double.Parse(match.Groups[2].Value, NumberStyles.Float, CultureInfo.InvariantCulture);
                    i += match.Length;
                }

                // Relative coordinates are offsets from the current point.
                double X(int k) => relative ? x + a[k] : a[k];
                double Y(int k) => relative ? y + a[k] : a[k];
                double ex = x, ey = y;

                switch (upper)
                {
                    case 'M':
                        (ex, ey) = (sx, sy) = (X(0), Y(1));
                        MoveTo(ex, ey);
                        // Further coordinate pairs are lines.
                        command = relative ? 'l' : 'L';
                        break;
                    case 'L':
                    case 'H':
                    case 'V':
                        (ex, ey) = upper == 'H' ? (X(0), y) : upper == 'V' ? (x, Y(0)) : (X(0), Y(1));
                        LineTo(ex, ey);
                        break;
                    case 'C':
                    case 'S':
                        // S reflects the second control point of a C or S before it.
                        var (c1x, c1y) = upper == 'C' ? (X(0), Y(1)) : last is 'C' or 'S' ? (2 * x - qx, 2 * y - qy) : (x, y);
                        var o = upper == 'C' ? 2 : 0;
                        (qx, qy, ex, ey) = (X(o), Y(o + 1), X(o + 2), Y(o + 3));
                        BezierCurveTo(c1x, c1y, qx, qy, ex, ey);
                        break;
                    case 'Q':
                    case 'T':
                        // T reflects the control point of a Q or T before it.
                        (qx, qy) = upper == 'Q' ? (X(0), Y(1)) : last is 'Q' or 'T' ? (2 * x - qx, 2 * y - qy) : (x, y);
                        (ex, ey) = upper == 'Q' ? (X(2), Y(3)) : (X(0), Y(1));
                        QuadraticCurveTo(qx, qy, ex, ey);
                        break;
                    case 'A':
                        (ex, ey) = (X(5), Y(6));
                        Arc(x, y, Math.Abs(a[0]), Math.Abs(a[1]), a[2] * Math.PI / 180, a[3] != 0, a[4] != 0, ex, ey);
                        break;
                    default:
                        ClosePath();
                        (ex, ey) = (sx, sy);
                        break;
                }

                (x, y, last) = (ex, ey, upper);
            }
        }

        /// <summary>
        /// Adds an SVG elliptical arc from (x1, y1) to (x2, y2) as the ellipse it lies on, after
        /// the conversion from endpoint to center parameterization of SVG.
        /// </summary>
        private void Arc(double x1, double y1, double rx, double ry, double phi, bool large, bool sweep, double x2, double y2)
        {
            if (x1 == x2 && y1 == y2)
            {
                return;
            }
            else if (rx == 0 || ry == 0)
            {
                LineTo(x2, y2);
                return;
            }

            var (cos, sin) = (Math.Cos(phi), Math.Sin(phi));
            var (dx, dy) = ((x1 - x2) / 2, (y1 - y2) / 2);
            var (px, py) = (cos * dx + sin * dy, cos * dy - sin * dx);
            // Radii too small to reach the end point grow until they do.
            var scale = Math.Max(1, Math.Sqrt(px * px / (rx * rx) + py * py / (ry * ry)));
            (rx, ry) = (rx * scale, ry * scale);
            var square = (rx * rx * ry * ry - rx * rx * py * py - ry * ry * px * px) / (rx * rx * py * py + ry * ry * px * px);
            var root = (large == sweep ? -1 : 1) * Math.Sqrt(Math.Max(0, square));
            var (cx, cy) = (root * rx * py / ry, -root * ry * px / rx);
            var start = Math.Atan2((py - cy) / ry, (px - cx) / rx);
            var delta = Math.Atan2((-py - cy) / ry, (-px - cx) / rx) - start;
            delta += sweep && delta < 0 ? 2 * Math.PI : !sweep && delta > 0 ? -2 * Math.PI : 0;
            Ellipse(cos * cx - sin * cy + (x1 + x2) / 2, sin * cx + cos * cy + (y1 + y2) / 2, rx, ry, phi, start, start + delta, !sweep);
        }

        /// <inheritdoc />
        public override string ToString() => "Path2D(" + string.Join(", ", _commands) + ")";
    }
}
