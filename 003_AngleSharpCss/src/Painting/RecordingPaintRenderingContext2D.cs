/*
 * Records Canvas 2D calls as an ordered list of named commands while modelling the drawing state,
 * so getters, validation and hit tests behave like a canvas. Each state setter validates its
 * input, and only an accepted value both changes the current DrawingState and appends a command; a
 * rejected value leaves both untouched. Save and Restore copy whole states on a stack.
 * Path-building calls go to a CanvasPathBuilder that is handed the same command list and owns a
 * PathGeometry, receiving the transform current at the time of each call; the hit tests then query
 * that geometry or the geometry of a given Path2D.
 */
namespace AngleSharp.Css.Painting
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using AngleSharp.Attributes;
    using AngleSharp.Css.TypedOm;
    using AngleSharp.Dom;

    /// <summary>
    /// Models the Canvas 2D drawing states while retaining an ordered, deterministic
    /// list of drawing commands.
    /// </summary>
    public sealed class RecordingPaintRenderingContext2D : IPaintRenderingContext2D, ICanvasPath
    {
        /// <summary>
        /// Exact, case-sensitive names accepted by GlobalCompositeOperation; any other string is
        /// ignored.
        /// </summary>
        private static readonly HashSet<string> CompositeOperations = new HashSet<string>(StringComparer.Ordinal)
        {
            "source-over", "source-in", "source-out", "source-atop",
            "destination-over", "destination-in", "destination-out", "destination-atop",
            "lighter", "copy", "xor",
            "normal", "multiply", "screen", "overlay", "darken", "lighten", "color-dodge", "color-burn",
            "hard-light", "soft-light", "difference", "exclusion", "hue", "saturation", "color", "luminosity"
        };

        /// <summary>
        /// Repetition keywords CreatePattern accepts, compared ordinally.
        /// </summary>
        private static readonly HashSet<string> Repetitions = new HashSet<string>(StringComparer.Ordinal)
        {
            "repeat", "repeat-x", "repeat-y", "no-repeat"
        };

        /// <summary>
        /// Everything Save and Restore carry; the current path is not in it, so saving and
        /// restoring leave the path as it is. The initializers are the values a new or Reset
        /// context reports.
        /// </summary>
        private sealed class DrawingState
        {
            public PaintMatrix Transform { get; set; } = PaintMatrix.Identity;

            public object FillStyle { get; set; } = "#000000";

            public object StrokeStyle { get; set; } = "#000000";

            public double GlobalAlpha { get; set; } = 1;

            public string GlobalCompositeOperation { get; set; } = "source-over";

            public bool ImageSmoothingEnabled { get; set; } = true;

            public ImageSmoothingQuality ImageSmoothingQuality { get; set; } = ImageSmoothingQuality.Low;

            public double LineWidth { get; set; } = 1;

            public CanvasLineCap LineCap { get; set; } = CanvasLineCap.Butt;

            public CanvasLineJoin LineJoin { get; set; } = CanvasLineJoin.Miter;

            public double MiterLimit { get; set; } = 10;

            /// <summary>
            /// Replaced as a whole by SetLineDash and never written in place, so states that share
            /// it after a shallow Clone stay independent.
            /// </summary>
            public double[] LineDash { get; set; } = Array.Empty<double>();

            public double LineDashOffset { get; set; }

            public double ShadowOffsetX { get; set; }

            public double ShadowOffsetY { get; set; }

            public double ShadowBlur { get; set; }

            public string ShadowColor { get; set; } = "rgba(0, 0, 0, 0)";

            /// <summary>
            /// MemberwiseClone copies values and references alike, so the LineDash array and style
            /// objects are shared between the copy and the original.
            /// </summary>
            public DrawingState Clone() => (DrawingState)MemberwiseClone();
        }

        /// <summary>
        /// Owns the current path's geometry and shares _commands with this context; BeginPath and
        /// Reset clear that geometry.
        /// </summary>
        private readonly CanvasPathBuilder _path;
        private readonly List<PaintCommand> _commands = new List<PaintCommand>();
        /// <summary>
        /// Saved states with the most recent on top; _state is the live one, mutated in place by
        /// setters and replaced by Restore.
        /// </summary>
        private readonly Stack<DrawingState> _stack = new Stack<DrawingState>();
        private DrawingState _state = new DrawingState();

        /// <summary>
        /// Constructs a recording context with the specified backing bitmap geometry.
        /// </summary>
        /// <param name="size">The backing bitmap size in device pixels.</param>
        /// <param name="devicePixelRatio">The backing-store device-pixel ratio.</param>
        /// <param name="settings">Construction-time context settings.</param>
        public RecordingPaintRenderingContext2D(
            PaintSize size,
            double devicePixelRatio = 1,
            PaintRenderingContext2DSettings? settings = null)
        {
            // A null size throws; a missing settings object gets a default instance.
            Size = size ?? throw new ArgumentNullException(nameof(size));
            DevicePixelRatio = devicePixelRatio;
            Settings = settings ?? new PaintRenderingContext2DSettings();
            _path = new CanvasPathBuilder(_commands, new PathGeometry());
        }

        /// <summary>Gets the backing bitmap geometry.</summary>
        public PaintSize Size { get; }

        /// <summary>Gets the backing-store device-pixel ratio.</summary>
        public double DevicePixelRatio { get; }

        /// <summary>Gets the construction-time context settings.</summary>
        public PaintRenderingContext2DSettings Settings { get; }

        /// <summary>Gets the ordered command recording.</summary>
        public IReadOnlyList<PaintCommand> Commands => _commands;

        /// <see cref="ICanvasDrawingState.Save"/>
        public void Save()
        {
            // Pushes a copy so later changes to _state do not reach the saved one.
            _stack.Push(_state.Clone());
            Record("save");
        }

        /// <see cref="ICanvasDrawingState.Restore"/>
        public void Restore()
        {
            // With an empty stack the call changes nothing and records nothing.
            if (_stack.Count > 0)
            {
                _state = _stack.Pop();
                Record("restore");
            }
        }

        /// <summary>Restores the modelled initial drawing state and clears recorded
        /// drawing commands and the current path.</summary>
        public void Reset()
        {
            // Records nothing, so Commands is empty afterwards rather than starting with a reset
            // entry.
            _commands.Clear();
            _stack.Clear();
            _path.Geometry.Clear();
            _state = new DrawingState();
        }

        /// <see cref="ICanvasDrawingState.Scale"/>
        public void Scale(double x, double y)
        {
            if (Finite(x, y))
            {
                // Non-finite input is ignored without a command; accepted values are folded into
                // the current transform through Multiply, as in Rotate, Translate and Transform.
                _state.Transform = _state.Transform.Multiply(new PaintMatrix(x, 0, 0, y, 0, 0));
                Record("scale", x, y);
            }
        }

        /// <see cref="ICanvasDrawingState.Rotate"/>
        public void Rotate(double angle)
        {
            if (Finite(angle))
            {
                // The angle is in radians; the matrix is passed in the same a to f order Transform
                // takes, so pi/2 gives (0, 1, -1, 0, 0, 0).
                var cos = Math.Cos(angle);
                var sin = Math.Sin(angle);
                _state.Transform = _state.Transform.Multiply(
                    new PaintMatrix(cos, sin, -sin, cos, 0, 0));
                Record("rotate", angle);
            }
        }

        /// <see cref="ICanvasDrawingState.Translate"/>
        public void Translate(double x, double y)
        {
            if (Finite(x, y))
            {
                _state.Transform = _state.Transform.Multiply(new PaintMatrix(1, 0, 0, 1, x, y));
                Record("translate", x, y);
            }
        }

        /// <see cref="ICanvasDrawingState.Transform(double, double, double, double, double, double)"/>
        public void Transform(double a, double b, double c, double d, double e, double f)
        {
            if (Finite(a, b, c, d, e, f))
            {
                _state.Transform = _state.Transform.Multiply(new PaintMatrix(a, b, c, d, e, f));
                Record("transform", a, b, c, d, e, f);
            }
        }

        /// <see cref="ICanvasDrawingState.SetTransform(double, double, double, double, double, double)"/>
        public void SetTransform(double a, double b, double c, double d, double e, double f)
        {
            if (Finite(a, b, c, d, e, f))
            {
                // Replaces the transform instead of combining with it.
                _state.Transform = new PaintMatrix(a, b, c, d, e, f);
                Record("setTransform", a, b, c, d, e, f);
            }
        }

        /// <see cref="ICanvasDrawingState.ResetTransform"/>
        public void ResetTransform()
        {
            _state.Transform = PaintMatrix.Identity;
            Record("resetTransform");
        }

        /// <see cref="ICanvasPaintState.GlobalAlpha"/>
        public double GlobalAlpha
        {
            get => _state.GlobalAlpha;
            set
            {
                // Values outside [0, 1] or non-finite ones are ignored and the previous alpha
                // stays.
                if (Finite(value) && value >= 0 && value <= 1)
                {
                    _state.GlobalAlpha = value;
                    Record("globalAlpha", value);
                }
            }
        }

        /// <see cref="ICanvasPaintState.GlobalCompositeOperation"/>
        public string GlobalCompositeOperation
        {
            get => _state.GlobalCompositeOperation;
            set
            {
                if (value != null && CompositeOperations.Contains(value))
                {
                    _state.GlobalCompositeOperation = value;
                    Record("globalCompositeOperation", value);
                }
            }
        }

        /// <summary>Gets or sets image smoothing.</summary>
        public bool ImageSmoothingEnabled
        {
            get => _state.ImageSmoothingEnabled;
            set
            {
                // Any bool is accepted, so every assignment is recorded, even of the current
                // value.
                _state.ImageSmoothingEnabled = value;
                Record("imageSmoothingEnabled", value);
            }
        }

        /// <summary>Gets or sets the modelled image-smoothing quality.</summary>
        public ImageSmoothingQuality ImageSmoothingQuality
        {
            get => _state.ImageSmoothingQuality;
            set
            {
                // Compares underlying enum values, so a number cast to ImageSmoothingQuality
                // outside Low to High is ignored.
                if (value >= ImageSmoothingQuality.Low && value <= ImageSmoothingQuality.High)
                {
                    _state.ImageSmoothingQuality = value;
                    Record("imageSmoothingQuality", value);
                }
            }
        }

        /// <see cref="ICanvasPaintStyleState.StrokeStyle"/>
        public object StrokeStyle
        {
            get => _state.StrokeStyle;
            set
            {
                // Strings are stored and recorded in CanvasColor's normalized form; unparsable
                // colors and unsupported types come back null and are ignored.
                var style = NormalizeStyle(value);
                if (style != null)
                {
                    _state.StrokeStyle = style;
                    Record("strokeStyle", style);
                }
            }
        }

        /// <see cref="ICanvasPaintStyleState.FillStyle"/>
        public object FillStyle
        {
            get => _state.FillStyle;
            set
            {
                var style = NormalizeStyle(value);
                if (style != null)
                {
                    _state.FillStyle = style;
                    Record("fillStyle", style);
                }
            }
        }

        /// <summary>Constructs a linear gradient.</summary>
        /// <param name="x0">The start x-coordinate.</param>
        /// <param name="y0">The start y-coordinate.</param>
        /// <param name="x1">The end x-coordinate.</param>
        /// <param name="y1">The end y-coordinate.</param>
        public CanvasGradient CreateLinearGradient(double x0, double y0, double x1, double y1)
        {
            // Unlike the setters, the gradient factories throw on non-finite input; they only
            // build an object and record nothing.
            if (!Finite(x0, y0, x1, y1))
            {
                throw new ArgumentException("The coordinates must be finite.");
            }

            return new CanvasGradient(CanvasGradientKind.Linear, new double[] { x0, y0, x1, y1 });
        }

        /// <summary>Constructs a radial gradient.</summary>
        public CanvasGradient CreateRadialGradient(
            double x0,
            double y0,
            double r0,
            double x1,
            double y1,
            double r1)
        {
            if (!Finite(x0, y0, r0, x1, y1, r1))
            {
                throw new ArgumentException("The coordinates must be finite.");
            }

            // Checked after finiteness, so a negative radius raises IndexSize while a NaN radius
            // gets ArgumentException.
            if (r0 < 0 || r1 < 0)
            {
                throw new DomException(DomError.IndexSize);
            }

            return new CanvasGradient(
                CanvasGradientKind.Radial,
                new double[] { x0, y0, r0, x1, y1, r1 });
        }

        /// <summary>Constructs a conic gradient.</summary>
        public CanvasGradient CreateConicGradient(double startAngle, double x, double y)
        {
            if (!Finite(startAngle, x, y))
            {
                throw new ArgumentException("The coordinates must be finite.");
            }

            return new CanvasGradient(CanvasGradientKind.Conic, new double[] { startAngle, x, y });
        }

        /// <summary>Constructs a pattern from an image value and a repetition mode.</summary>
        public CanvasPattern CreatePattern(CssImageValue image, string repetition)
        {
            if (image is null)
            {
                throw new ArgumentNullException(nameof(image));
            }

            // A null or empty repetition means "repeat"; any other value must match a Repetitions
            // entry exactly or Syntax is raised. Nothing is recorded.
            var mode = string.IsNullOrEmpty(repetition) ? "repeat" : repetition;
            if (!Repetitions.Contains(mode))
            {
                throw new DomException(DomError.Syntax);
            }

            return new CanvasPattern(image, mode);
        }

        /// <summary>Gets or sets the horizontal shadow offset.</summary>
        public double ShadowOffsetX
        {
            get => _state.ShadowOffsetX;
            set
            {
                // Offsets accept any finite value, negative ones included.
                if (Finite(value))
                {
                    _state.ShadowOffsetX = value;
                    Record("shadowOffsetX", value);
                }
            }
        }

        /// <summary>Gets or sets the vertical shadow offset.</summary>
        public double ShadowOffsetY
        {
            get => _state.ShadowOffsetY;
            set
            {
                if (Finite(value))
                {
                    _state.ShadowOffsetY = value;
                    Record("shadowOffsetY", value);
                }
            }
        }

        /// <summary>Gets or sets the shadow blur level.</summary>
        public double ShadowBlur
        {
            get => _state.ShadowBlur;
            set
            {
                // Blur must be finite and not negative; 0 is accepted.
                if (Finite(value) && value >= 0)
                {
                    _state.ShadowBlur = value;
                    Record("shadowBlur", value);
                }
            }
        }

        /// <summary>Gets or sets the shadow color.</summary>
        public string ShadowColor
        {
            get => _state.ShadowColor;
            set
            {
                // Normalized like string styles; a null result means the color is ignored.
                var normalized = CanvasColor.Normalize(value);
                if (normalized != null)
                {
                    _state.ShadowColor = normalized;
                    Record("shadowColor", normalized);
                }
            }
        }

        /// <see cref="ICanvasPaintShapes.ClearRect(double, double, double, double)"/>
        public void ClearRect(double x, double y, double w, double h)
        {
            // Rectangle calls record their raw coordinates and do not touch the current path;
            // negative widths and heights pass.
            if (Finite(x, y, w, h))
            {
                Record("clearRect", x, y, w, h);
            }
        }

        /// <see cref="ICanvasPaintShapes.FillRect(double, double, double, double)"/>
        public void FillRect(double x, double y, double w, double h)
        {
            if (Finite(x, y, w, h))
            {
                Record("fillRect", x, y, w, h);
            }
        }

        /// <see cref="ICanvasPaintShapes.StrokeRect(double, double, double, double)"/>
        public void StrokeRect(double x, double y, double w, double h)
        {
            if (Finite(x, y, w, h))
            {
                Record("strokeRect", x, y, w, h);
            }
        }

        /// <see cref="ICanvasPath.BeginPath"/>
        public void BeginPath()
        {
            // Empties the geometry but keeps the commands recorded so far.
            _path.Geometry.Clear();
            Record("beginPath");
        }

        /// <see cref="ICanvasPath.Fill(CanvasFillRule)"/>
        public void Fill(CanvasFillRule fillRule = CanvasFillRule.NonZero) =>
            Record("fill", fillRule);

        /// <see cref="ICanvasPathDrawingStyles.Fill(Path2D, CanvasFillRule)"/>
        public void Fill(Path2D path, CanvasFillRule fillRule = CanvasFillRule.NonZero) =>
            Record("fill", Snapshot(path), fillRule);

        /// <see cref="ICanvasPath.Stroke()"/>
        public void Stroke() => Record("stroke");

        /// <see cref="ICanvasPathDrawingStyles.Stroke(Path2D)"/>
        public void Stroke(Path2D path) => Record("stroke", Snapshot(path));

        /// <see cref="ICanvasPath.Clip(CanvasFillRule)"/>
        public void Clip(CanvasFillRule fillRule = CanvasFillRule.NonZero) =>
            Record("clip", fillRule);

        /// <see cref="ICanvasPathDrawingStyles.Clip(Path2D, CanvasFillRule)"/>
        public void Clip(Path2D path, CanvasFillRule fillRule = CanvasFillRule.NonZero) =>
            Record("clip", Snapshot(path), fillRule);

        /// <see cref="ICanvasPath.IsPointInPath(double, double, CanvasFillRule)"/>
        public bool IsPointInPath(double x, double y, CanvasFillRule fillRule = CanvasFillRule.NonZero) =>
            Finite(x, y) && _path.Geometry.Contains(new PaintPoint(x, y), fillRule);

        /// <summary>
        /// Determines whether the supplied coordinates lie within the specified path
        /// under the current transform.
        /// </summary>
        /// <param name="path">The path to test. Null is not permitted.</param>
        /// <param name="x">The x-coordinate in CSS pixels.</param>
        /// <param name="y">The y-coordinate in CSS pixels.</param>
        /// <param name="fillRule">The fill rule used for containment.</param>
        public bool IsPointInPath(
            Path2D path,
            double x,
            double y,
            CanvasFillRule fillRule = CanvasFillRule.NonZero)
        {
            if (path is null)
            {
                throw new ArgumentNullException(nameof(path));
            }

            var matrix = _state.Transform;
            // A Path2D's geometry is in its own coordinates, so the point is taken back through
            // the inverse of the current transform; a non-invertible transform or non-finite point
            // gives false.
            return Finite(x, y) && matrix.IsInvertible &&
                path.Geometry.Contains(matrix.Invert().Apply(x, y), fillRule);
        }

        /// <see cref="ICanvasPath.IsPointInStroke(double, double)"/>
        public bool IsPointInStroke(double x, double y)
        {
            if (Finite(x, y))
            {
                // The current path's points went through the transform as they were added, so x
                // and y are tested as given, the same as in IsPointInPath, and the line width is
                // scaled by the transform's Scale to match.
                return _path.Geometry.StrokeContains(
                    new PaintPoint(x, y),
                    _state.LineWidth * _state.Transform.Scale);
            }
            return false;
        }

        /// <summary>
        /// Determines whether the supplied coordinates lie within the stroked outline of
        /// the specified path under the current transform.
        /// </summary>
        public bool IsPointInStroke(Path2D path, double x, double y)
        {
            if (path is null)
            {
                throw new ArgumentNullException(nameof(path));
            }

            var matrix = _state.Transform;
            // The test runs in path space here, so LineWidth is used unscaled.
            return Finite(x, y) && matrix.IsInvertible &&
                path.Geometry.StrokeContains(matrix.Invert().Apply(x, y), _state.LineWidth);
        }

        /// <see cref="ICanvasPaintImages.DrawImage(CssImageValue, double, double)"/>
        public void DrawImage(CssImageValue image, double dx, double dy)
        {
            if (image is null)
            {
                throw new ArgumentNullException(nameof(image));
            }

            // A null image throws, but non-finite coordinates are ignored silently; the image
            // reference itself is recorded.
            if (Finite(dx, dy))
            {
                Record("drawImage", image, dx, dy);
            }
        }

        /// <see cref="ICanvasPaintImages.DrawImage(CssImageValue, double, double, double, double)"/>
        public void DrawImage(CssImageValue image, double dx, double dy, double dw, double dh)
        {
            if (image is null)
            {
                throw new ArgumentNullException(nameof(image));
            }

            if (Finite(dx, dy, dw, dh))
            {
                Record("drawImage", image, dx, dy, dw, dh);
            }
        }

        /// <see cref="ICanvasPaintImages.DrawImage(CssImageValue, double, double, double, double, double, double, double, double)"/>
        public void DrawImage(
            CssImageValue image,
            double sx,
            double sy,
            double sw,
            double sh,
            double dx,
            double dy,
            double dw,
            double dh)
        {
            if (image is null)
            {
                throw new ArgumentNullException(nameof(image));
            }

            if (Finite(sx, sy, sw, sh, dx, dy, dw, dh))
            {
                Record("drawImage", image, sx, sy, sw, sh, dx, dy, dw, dh);
            }
        }

        /// <see cref="ICanvasPaintLineStyles.LineWidth"/>
        public double LineWidth
        {
            get => _state.LineWidth;
            set
            {
                // Must be finite and strictly positive; 0 is ignored.
                if (Finite(value) && value > 0)
                {
                    _state.LineWidth = value;
                    Record("lineWidth", value);
                }
            }
        }

        /// <see cref="ICanvasPaintLineStyles.LineCap"/>
        public CanvasLineCap LineCap
        {
            get => _state.LineCap;
            set
            {
                // Accepts values whose underlying number lies from Butt to Square inclusive;
                // LineJoin below is checked the same way from Round to Miter.
                if (value >= CanvasLineCap.Butt && value <= CanvasLineCap.Square)
                {
                    _state.LineCap = value;
                    Record("lineCap", value);
                }
            }
        }

        /// <see cref="ICanvasPaintLineStyles.LineJoin"/>
        public CanvasLineJoin LineJoin
        {
            get => _state.LineJoin;
            set
            {
                if (value >= CanvasLineJoin.Round && value <= CanvasLineJoin.Miter)
                {
                    _state.LineJoin = value;
                    Record("lineJoin", value);
                }
            }
        }

        /// <see cref="ICanvasPaintLineStyles.MiterLimit"/>
        public double MiterLimit
        {
            get => _state.MiterLimit;
            set
            {
                // Must be finite and strictly positive.
                if (Finite(value) && value > 0)
                {
                    _state.MiterLimit = value;
                    Record("miterLimit", value);
                }
            }
        }

        /// <see cref="ICanvasPaintLineStyles.SetLineDash(IEnumerable{double})"/>
        public void SetLineDash(IEnumerable<double> segments)
        {
            if (segments is null)
            {
                throw new ArgumentNullException(nameof(segments));
            }

            // The sequence is enumerated once into a list.
            var values = segments.ToList();
            // One negative or non-finite entry rejects the whole list; state and recording stay as
            // they were.
            if (values.Any(value => !Finite(value) || value < 0))
            {
                return;
            }

            // An odd count is doubled by repeating the list, so [5, 10, 15] becomes [5, 10, 15, 5,
            // 10, 15]; an empty list stays empty.
            if (values.Count % 2 == 1)
            {
                values.AddRange(values.ToArray());
            }

            _state.LineDash = values.ToArray();
            // The recorded array is a separate copy, so the command never aliases the state's
            // array.
            Record("setLineDash", (double[])_state.LineDash.Clone());
        }

        /// <see cref="ICanvasPaintLineStyles.GetLineDash()"/>
        public double[] GetLineDash() => (double[])_state.LineDash.Clone();

        /// <see cref="ICanvasPaintLineStyles.LineDashOffset"/>
        public double LineDashOffset
        {
            get => _state.LineDashOffset;
            set
            {
                // Any finite offset is accepted, negative ones included.
                if (Finite(value))
                {
                    _state.LineDashOffset = value;
                    Record("lineDashOffset", value);
                }
            }
        }

        /// <see cref="ICanvasPath.ClosePath"/>
        public void ClosePath() => _path.ClosePath();

        /// <see cref="ICanvasPath.MoveTo(double, double)"/>
        public void MoveTo(double x, double y) => _path.MoveTo(x, y, _state.Transform);

        /// <see cref="ICanvasPath.LineTo(double, double)"/>
        public void LineTo(double x, double y) => _path.LineTo(x, y, _state.Transform);

        /// <see cref="ICanvasPath.QuadraticCurveTo(double, double, double, double)"/>
        public void QuadraticCurveTo(double cpx, double cpy, double x, double y) =>
            _path.QuadraticCurveTo(cpx, cpy, x, y, _state.Transform);

        /// <see cref="ICanvasPath.BezierCurveTo(double, double, double, double, double, double)"/>
        public void BezierCurveTo(double cp1x, double cp1y, double cp2x, double cp2y, double x, double y) =>
            _path.BezierCurveTo(cp1x, cp1y, cp2x, cp2y, x, y, _state.Transform);

        /// <see cref="ICanvasPath.ArcTo(double, double, double, double, double)"/>
        public void ArcTo(double x1, double y1, double x2, double y2, double radius) =>
            _path.ArcTo(x1, y1, x2, y2, radius, _state.Transform);

        /// <see cref="ICanvasPath.Rect(double, double, double, double)"/>
        public void Rect(double x, double y, double w, double h) =>
            _path.Rect(x, y, w, h, _state.Transform);

        /// <see cref="ICanvasPath.RoundRect(double, double, double, double, double[])"/>
        public void RoundRect(double x, double y, double w, double h, params double[] radii) =>
            _path.RoundRect(x, y, w, h, radii, _state.Transform);

        /// <see cref="ICanvasPath.Arc(double, double, double, double, double, bool)"/>
        public void Arc(
            double x,
            double y,
            double radius,
            double startAngle,
            double endAngle,
            bool counterclockwise = false) =>
            _path.Arc(x, y, radius, startAngle, endAngle, counterclockwise, _state.Transform);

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
            _path.Ellipse(
                x,
                y,
                radiusX,
                radiusY,
                rotation,
                startAngle,
                endAngle,
                counterclockwise,
                _state.Transform);

        /// <summary>
        /// Arguments are kept in the order given; value-type arguments are boxed into the array.
        /// </summary>
        private void Record(string name, params object[] arguments) =>
            _commands.Add(new PaintCommand(name, arguments));

        /// <summary>
        /// Uses the same finiteness test as the path builder.
        /// </summary>
        private static bool Finite(params double[] values) => CanvasPathBuilder.Finite(values);

        /// <summary>
        /// Copies through the Path2D copy constructor, so later edits to the caller's path do not
        /// change what a recorded fill, stroke or clip holds.
        /// </summary>
        private static Path2D Snapshot(Path2D path) =>
            new Path2D((path ?? throw new ArgumentNullException(nameof(path))));

        /// <summary>
        /// Gradients and patterns pass through as the same instance, strings become normalized
        /// colors or null, and every other value, null included, yields null.
        /// </summary>
        private static object? NormalizeStyle(object value) => value switch
        {
            string text => CanvasColor.Normalize(text),
            CanvasGradient => value,
            CanvasPattern => value,
            _ => null
        };
    }
}
