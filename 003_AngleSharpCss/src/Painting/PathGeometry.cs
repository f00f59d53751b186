/*
 * Flattens canvas path operations into polylines: each subpath is a list of points plus a closed
 * flag, and curves, arcs, ellipses and rounded corners are sampled into straight segments as they
 * are added. Methods that take a matrix run every generated point through it; the others store
 * points as given. A flag shared by all adders records whether the next drawing call must open a
 * subpath first, and ClosePath, Rect and RoundRect finish by opening a fresh subpath at a known
 * point. The same point lists then answer fill hit tests by winding or even-odd counting, and
 * stroke hit tests by distance to segments.
 */
namespace AngleSharp.Css.Painting
{
    using System;
    using System.Collections.Generic;

    internal sealed class PathGeometry
    {
        /// <summary>
        /// Each quadratic or cubic curve becomes this many line segments, whatever its length.
        /// </summary>
        private const int CurveSegments = 16;
        /// <summary>
        /// A full turn of an ellipse gets this many segments; a partial sweep gets its proportional
        /// share, rounded up.
        /// </summary>
        private const int CircleSegments = 64;
        /// <summary>
        /// Tolerance for near-zero lengths and near-collinear rays in ArcTo, and for boundary hits
        /// in Contains.
        /// </summary>
        private const double Epsilon = 1e-9;

        /// <summary>
        /// Closed only matters to StrokeContains, which then also tests the edge from the last
        /// point back to the first; Contains always includes that edge.
        /// </summary>
        private sealed class SubPath
        {
            public List<PaintPoint> Points { get; } = new List<PaintPoint>();

            public bool Closed { get; set; }
        }

        private readonly List<SubPath> _subpaths = new List<SubPath>();

        /// <summary>
        /// True before any subpath exists and after Clear; MoveTo sets it false, after which LineTo
        /// and the curve methods extend the last subpath. Append keeps it true only when both
        /// geometries had it true.
        /// </summary>
        private bool _needsNewSubpath = true;

        public bool IsEmpty => _subpaths.Count == 0;

        /// <summary>
        /// Copies by appending through the identity matrix into an empty geometry, so the clone
        /// gets its own subpath lists and ends up with the source's new-subpath flag.
        /// </summary>
        public PathGeometry Clone()
        {
            var result = new PathGeometry();
            result.Append(this, PaintMatrix.Identity);
            return result;
        }

        public void Clear()
        {
            _subpaths.Clear();
            _needsNewSubpath = true;
        }

        /// <summary>
        /// Each subpath of other is rebuilt point by point through m and added after the existing
        /// ones; later lines continue the last added subpath unless both flags were still set.
        /// </summary>
        public void Append(PathGeometry other, PaintMatrix m)
        {
            foreach (var source in other._subpaths)
            {
                var target = new SubPath { Closed = source.Closed };
                foreach (var point in source.Points)
                {
                    target.Points.Add(m.Apply(point));
                }
                _subpaths.Add(target);
            }
            _needsNewSubpath = _needsNewSubpath && other._needsNewSubpath;
        }

        public void MoveTo(PaintPoint p)
        {
            var subpath = new SubPath();
            subpath.Points.Add(p);
            _subpaths.Add(subpath);
            _needsNewSubpath = false;
        }

        /// <summary>
        /// With no subpath to extend, the point opens one instead of drawing a segment, so a path
        /// can begin with a line call.
        /// </summary>
        public void LineTo(PaintPoint p)
        {
            if (_needsNewSubpath)
            {
                MoveTo(p);
                return;
            }

            Current.Points.Add(p);
        }

        /// <summary>
        /// Marks the current subpath closed and opens a new one at its first point, so the next
        /// segment starts where the closed shape began. Does nothing when no subpath is open.
        /// </summary>
        public void ClosePath()
        {
            if (_needsNewSubpath || _subpaths.Count == 0)
            {
                return;
            }

            var subpath = Current;
            subpath.Closed = true;
            MoveTo(subpath.Points[0]);
        }

        /// <summary>
        /// With no open subpath the control point becomes the start. Samples the quadratic
        /// Bernstein form from the last point at t = 1/16 through 1; t = 0 is skipped because the
        /// start is already in the list, and t = 1 yields end exactly. At t = 0.5 the point is 0.25
        /// start + 0.5 cp + 0.25 end.
        /// </summary>
        public void QuadraticCurveTo(PaintPoint cp, PaintPoint end)
        {
            EnsureSubpath(cp);
            var start = Last;
            for (var i = 1; i <= CurveSegments; i++)
            {
                var t = i / (double)CurveSegments;
                var inverse = 1 - t;
                LineTo(new PaintPoint(
                    (inverse * inverse * start.X) + (2 * inverse * t * cp.X) + (t * t * end.X),
                    (inverse * inverse * start.Y) + (2 * inverse * t * cp.Y) + (t * t * end.Y)));
            }
        }

        /// <summary>
        /// Same sampling as QuadraticCurveTo with the cubic weights a to d, which sum to 1; at t =
        /// 0.5 they are 1/8, 3/8, 3/8 and 1/8.
        /// </summary>
        public void BezierCurveTo(PaintPoint cp1, PaintPoint cp2, PaintPoint end)
        {
            EnsureSubpath(cp1);
            var start = Last;
            for (var i = 1; i <= CurveSegments; i++)
            {
                var t = i / (double)CurveSegments;
                var inverse = 1 - t;
                var a = inverse * inverse * inverse;
                var b = 3 * inverse * inverse * t;
                var c = 3 * inverse * t * t;
                var d = t * t * t;
                LineTo(new PaintPoint(
                    (a * start.X) + (b * cp1.X) + (c * cp2.X) + (d * end.X),
                    (a * start.Y) + (b * cp1.Y) + (c * cp2.Y) + (d * end.Y)));
            }
        }

        /// <summary>
        /// Works in user space: the last point is mapped back through the inverse of m, the tangent
        /// circle is found there, and Ellipse maps its samples forward again. A singular matrix, a
        /// zero radius, a corner that coincides with either neighbour, or rays whose cross product
        /// is below Epsilon times their lengths all fall back to a straight line to (x1, y1).
        /// </summary>
        public void ArcTo(double x1, double y1, double x2, double y2, double radius, PaintMatrix m)
        {
            EnsureSubpath(m.Apply(x1, y1));
            if (!m.IsInvertible)
            {
                LineTo(m.Apply(x1, y1));
                return;
            }

            var transformed = m.Invert().Apply(Last);
            var ax = transformed.X - x1;
            var ay = transformed.Y - y1;
            var bx = x2 - x1;
            var by = y2 - y1;
            var a2 = Math.Sqrt((ax * ax) + (ay * ay));
            var b2 = Math.Sqrt((bx * bx) + (by * by));
            var cross = (ax * by) - (ay * bx);
            if (a2 < Epsilon || b2 < Epsilon || radius == 0 || Math.Abs(cross) < Epsilon * a2 * b2)
            {
                LineTo(m.Apply(x1, y1));
                return;
            }

            // Trace: current (0,0), corner (10,0), target (10,10), r = 2 gives unit rays (-1,0)
            // and (0,1), angle pi/2, tangent distance 2/tan(pi/4) = 2, center 2/sin(pi/4) ≈ 2.83
            // along the bisector at (8,2), tangent points (8,0) and (10,2), angles -pi/2 and 0.
            var n1x = ax / a2;
            var n1y = ay / a2;
            var n2x = bx / b2;
            var n2y = by / b2;
            var angle = Math.Acos(Math.Max(-1, Math.Min(1, (n1x * n2x) + (n1y * n2y))));
            var tangent = radius / Math.Tan(angle / 2);
            var bisectorX = n1x + n2x;
            var bisectorY = n1y + n2y;
            var bisectorLength = Math.Sqrt((bisectorX * bisectorX) + (bisectorY * bisectorY));
            var distance = radius / Math.Sin(angle / 2);
            var centerX = x1 + (bisectorX / bisectorLength * distance);
            var centerY = y1 + (bisectorY / bisectorLength * distance);
            var startX = x1 + (n1x * tangent);
            var startY = y1 + (n1y * tangent);
            var endX = x1 + (n2x * tangent);
            var endY = y1 + (n2y * tangent);
            var startAngle = Math.Atan2(startY - centerY, startX - centerX);
            var endAngle = Math.Atan2(endY - centerY, endX - centerX);

            // The first sample lands on the first tangent point through LineTo, which draws the
            // straight run from the current point. In the trace above cross is -100, so the arc
            // runs clockwise and covers a quarter turn rather than three quarters.
            Ellipse(
                centerX,
                centerY,
                radius,
                radius,
                0,
                startAngle,
                endAngle,
                cross > 0,
                m);
        }

        /// <summary>
        /// Splits the sweep into count equal steps and emits count + 1 points, each rotated by
        /// rotation about (x, y) and then mapped through m. The first point goes through LineTo so
        /// it joins the current point or opens a subpath; the rest are appended directly. A quarter
        /// sweep gives 16 steps, a full turn 64, a zero sweep 1 step with two equal points.
        /// </summary>
        public void Ellipse(
            double x,
            double y,
            double rx,
            double ry,
            double rotation,
            double start,
            double end,
            bool counterclockwise,
            PaintMatrix m)
        {
            var sweep = GetSweep(start, end, counterclockwise);
            var count = Math.Max(
                1,
                (int)Math.Ceiling(Math.Abs(sweep) / (2 * Math.PI) * CircleSegments));
            var cos = Math.Cos(rotation);
            var sin = Math.Sin(rotation);
            for (var i = 0; i <= count; i++)
            {
                var angle = start + (sweep * i / count);
                var cx = rx * Math.Cos(angle);
                var cy = ry * Math.Sin(angle);
                var point = m.Apply(x + (cx * cos) - (cy * sin), y + (cx * sin) + (cy * cos));
                if (i == 0)
                {
                    LineTo(point);
                }
                else
                {
                    Current.Points.Add(point);
                }
            }
        }

        /// <summary>
        /// Always a separate closed subpath of four corners starting at (x, y), followed by a new
        /// subpath at (x, y) so later segments begin at the rectangle's origin instead of
        /// continuing it.
        /// </summary>
        public void Rect(double x, double y, double w, double h, PaintMatrix m)
        {
            MoveTo(m.Apply(x, y));
            Current.Points.Add(m.Apply(x + w, y));
            Current.Points.Add(m.Apply(x + w, y + h));
            Current.Points.Add(m.Apply(x, y + h));
            Current.Closed = true;
            MoveTo(m.Apply(x, y));
        }

        /// <summary>
        /// Reads radii[0] to radii[3] as top-left, top-right, bottom-right and bottom-left, so the
        /// array needs at least four entries. Negative sizes become positive by moving the origin
        /// and mirroring the corner radii across that axis.
        /// </summary>
        public void RoundRect(double x, double y, double w, double h, double[] radii, PaintMatrix m)
        {
            var topLeft = radii[0];
            var topRight = radii[1];
            var bottomRight = radii[2];
            var bottomLeft = radii[3];
            if (w < 0)
            {
                x += w;
                w = -w;
                (topLeft, topRight) = (topRight, topLeft);
                (bottomLeft, bottomRight) = (bottomRight, bottomLeft);
            }

            if (h < 0)
            {
                y += h;
                h = -h;
                (topLeft, bottomLeft) = (bottomLeft, topLeft);
                (topRight, bottomRight) = (bottomRight, topRight);
            }

            // All radii shrink by one factor: the smallest side length divided by the sum of the
            // two radii on that side, capped at 1. With w = 100 and top radii 80 and 80 the factor
            // is 0.625, so both top radii become 50 and the others scale alike.
            var factor = Math.Min(
                1,
                Math.Min(
                    Math.Min(Ratio(w, topLeft + topRight), Ratio(h, topRight + bottomRight)),
                    Math.Min(Ratio(w, bottomLeft + bottomRight), Ratio(h, topLeft + bottomLeft))));
            topLeft *= factor;
            topRight *= factor;
            bottomRight *= factor;
            bottomLeft *= factor;
            // The outline starts where the top-left curve ends and visits the corners clockwise;
            // the straight sides are the jumps between consecutive corners.
            MoveTo(m.Apply(x + topLeft, y));
            Corner(x + w - topRight, y + topRight, topRight, -Math.PI / 2, m);
            Corner(x + w - bottomRight, y + h - bottomRight, bottomRight, 0, m);
            Corner(x + bottomLeft, y + h - bottomLeft, bottomLeft, Math.PI / 2, m);
            Corner(x + topLeft, y + topLeft, topLeft, Math.PI, m);
            Current.Closed = true;
            MoveTo(m.Apply(x, y));
        }

        /// <summary>
        /// Adds a quarter circle of CurveSegments steps from start, 17 points; a zero radius stops
        /// after the first point, which is then the sharp corner (cx, cy).
        /// </summary>
        private void Corner(double cx, double cy, double r, double start, PaintMatrix m)
        {
            for (var i = 0; i <= CurveSegments; i++)
            {
                var angle = start + (Math.PI / 2 * i / CurveSegments);
                Current.Points.Add(m.Apply(cx + (r * Math.Cos(angle)), cy + (r * Math.Sin(angle))));
                if (r == 0)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// A side whose two radii have no positive sum never limits the factor.
        /// </summary>
        private static double Ratio(double length, double sum) => sum > 0 ? length / sum : 1;

        /// <summary>
        /// Returns the signed angle Ellipse travels: within [0, 2pi] clockwise, within [-2pi, 0]
        /// counterclockwise. A difference of at least a full turn in the drawing direction becomes
        /// exactly one turn; otherwise the remainder keeps the sign of end - start and is shifted
        /// by one turn if it points the wrong way. Start 0, end -pi/2 clockwise gives -pi/2 + 2pi =
        /// 3pi/2; equal angles give 0.
        /// </summary>
        private static double GetSweep(double start, double end, bool counterclockwise)
        {
            if (!counterclockwise && end - start >= 2 * Math.PI)
            {
                return 2 * Math.PI;
            }

            if (counterclockwise && start - end >= 2 * Math.PI)
            {
                return -2 * Math.PI;
            }

            var sweep = (end - start) % (2 * Math.PI);
            if (!counterclockwise && sweep < 0)
            {
                sweep += 2 * Math.PI;
            }
            else if (counterclockwise && sweep > 0)
            {
                sweep -= 2 * Math.PI;
            }

            return sweep;
        }

        /// <summary>
        /// Opens a subpath at p only when none is open; otherwise p is not added.
        /// </summary>
        private void EnsureSubpath(PaintPoint p)
        {
            if (_needsNewSubpath)
            {
                MoveTo(p);
            }
        }

        /// <summary>
        /// Throws when there are no subpaths; callers first open one through MoveTo, EnsureSubpath
        /// or LineTo.
        /// </summary>
        private SubPath Current => _subpaths[_subpaths.Count - 1];

        private PaintPoint Last => Current.Points[Current.Points.Count - 1];

        /// <summary>
        /// Treats every subpath as closed by pairing each point with the next and the last with the
        /// first. A point within Epsilon of any edge counts as inside at once. Otherwise each edge
        /// crossing the horizontal ray to the right of p counts once, adding 1 to the winding sum
        /// when it goes upward and subtracting 1 when downward; even-odd uses the parity of
        /// crossings, nonzero the winding sum. An empty geometry contains nothing.
        /// </summary>
        public bool Contains(PaintPoint p, CanvasFillRule rule)
        {
            var winding = 0;
            var crossings = 0;
            foreach (var subpath in _subpaths)
            {
                var points = subpath.Points;
                for (var i = 0; i < points.Count; i++)
                {
                    var a = points[i];
                    var b = points[(i + 1) % points.Count];
                    if (DistanceToSegment(p, a, b) < Epsilon)
                    {
                        return true;
                    }

                    if (a.Y <= p.Y)
                    {
                        if (b.Y > p.Y && IsLeft(a, b, p) > 0)
                        {
                            winding++;
                            crossings++;
                        }
                    }
                    else if (b.Y <= p.Y && IsLeft(a, b, p) < 0)
                    {
                        winding--;
                        crossings++;
                    }
                }
            }

            return rule == CanvasFillRule.EvenOdd ? crossings % 2 == 1 : winding != 0;
        }

        /// <summary>
        /// A hit is any point within half the width of a segment; open subpaths skip the closing
        /// edge, and a one-point open subpath has no segments and never hits.
        /// </summary>
        public bool StrokeContains(PaintPoint p, double width)
        {
            var radius = width / 2;
            foreach (var subpath in _subpaths)
            {
                var points = subpath.Points;
                var count = subpath.Closed ? points.Count : points.Count - 1;
                for (var i = 0; i < count; i++)
                {
                    if (DistanceToSegment(p, points[i], points[(i + 1) % points.Count]) <= radius)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Cross product of a-&gt;b with a-&gt;p: positive on one side, negative on the other, zero
        /// when collinear; a = (0,0), b = (0,1), p = (-1, 0.5) gives 1.
        /// </summary>
        private static double IsLeft(PaintPoint a, PaintPoint b, PaintPoint p) =>
            ((b.X - a.X) * (p.Y - a.Y)) - ((p.X - a.X) * (b.Y - a.Y));

        /// <summary>
        /// Projects p onto the line through a and b and clamps the parameter to [0, 1] so the
        /// nearest point stays on the segment; a zero-length segment uses a itself. a = (0,0), b =
        /// (10,0), p = (15,3) gives t = 1.5, clamped to 1, distance sqrt(25 + 9) ≈ 5.83.
        /// </summary>
        private static double DistanceToSegment(PaintPoint p, PaintPoint a, PaintPoint b)
        {
            var dx = b.X - a.X;
            var dy = b.Y - a.Y;
            var length = (dx * dx) + (dy * dy);
            var t = length > 0
                ? Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / length))
                : 0;
            var x = a.X + (t * dx) - p.X;
            var y = a.Y + (t * dy) - p.Y;
            return Math.Sqrt((x * x) + (y * y));
        }
    }
}
