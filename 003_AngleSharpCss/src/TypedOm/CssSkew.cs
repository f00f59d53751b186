using AngleSharp.Attributes;
using AngleSharp.Css.Values;
using System;

namespace AngleSharp.Css.TypedOm
{
    /// <summary>
    /// Represents a skew(ax, ay) transform.
    /// </summary>
    /// <see href="https://drafts.css-houdini.org/css-typed-om/#CSSSkew" />
    [DomName("CSSSkew")]
    public sealed class CssSkew : CssTransformComponent
    {
        private CssNumericValue _ax;
        private CssNumericValue _ay;

        /// <summary>
        /// Created a new skew transform value.
        /// </summary>
        /// <param name="ax">The horizontal angle.</param>
        /// <param name="ay">The vertical angle.</param>
        [DomConstructor]
        public CssSkew(CssNumericValue ax, CssNumericValue ay)
            : base(true)
        {
            _ax = Require(ax, nameof(ax), IsAngle, "an angle");
            _ay = Require(ay, nameof(ay), IsAngle, "an angle");
        }

        /// <summary>
        /// Gets or sets the horizontal angle.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="value" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentException"><paramref name="value" /> is not an angle.</exception>
        [DomName("ax")]
        public CssNumericValue Ax
        {
            get => _ax;
            set => _ax = Require(value, nameof(value), IsAngle, "an angle");
        }

        /// <summary>
        /// Gets or sets the vertical angle.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="value" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentException"><paramref name="value" /> is not an angle.</exception>
        [DomName("ay")]
        public CssNumericValue Ay
        {
            get => _ay;
            set => _ay = Require(value, nameof(value), IsAngle, "an angle");
        }

        /// <inheritdoc />
        public override Boolean Is2D
        {
            // Skews are always 2D. The setter quietly ignores any attempt to change that.
            get => true;
            set { }
        }

        /// <inheritdoc />
        public override TransformMatrix ToMatrix()
        {
            var matrix = Identity();
            // The x skew goes into row 0, column 1 as tan(ax). Angles near 90deg produce very
            // large or infinite entries.
            matrix[0, 1] = Math.Tan(_ax.To("rad").Value);
            matrix[1, 0] = Math.Tan(_ay.To("rad").Value);
            return CreateMatrix(matrix);
        }

        /// <summary>
        /// Returns a string of the skew transform.
        /// </summary>
        public override String ToString()
        {
            // The second angle is left out only when it is a plain unit value equal to zero. For
            // example, skew(10deg, 0deg) prints as skew(10deg), while a symbolic ay is always
            // printed.
            return _ay is not CssUnitValue unit || unit.Value != 0
                ? "skew(" + Join([_ax, _ay]) + ")"
                : "skew(" + _ax.ToString() + ")";
        }
    }

    /// <summary>
    /// Represents the skewX() transform.
    /// </summary>
    /// <see href="https://drafts.css-houdini.org/css-typed-om/#CSSSkewX" />
    [DomName("CSSSkewX")]
    public sealed class CssSkewX : CssTransformComponent
    {
        private CssNumericValue _ax;

        /// <summary>
        /// Created a new skew transform value.
        /// </summary>
        /// <param name="ax">The horizontal angle.</param>
        [DomConstructor]
        public CssSkewX(CssNumericValue ax)
            : base(true)
        {
            _ax = Require(ax, nameof(ax), IsAngle, "an angle");
        }

        /// <summary>
        /// Gets or sets the horizontal angle.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="value" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentException"><paramref name="value" /> is not an angle.</exception>
        [DomName("ax")]
        public CssNumericValue Ax
        {
            get => _ax;
            set => _ax = Require(value, nameof(value), IsAngle, "an angle");
        }

        /// <inheritdoc />
        public override Boolean Is2D
        {
            // Like CssSkew, skewX is always 2D, and the setter does nothing.
            get => true;
            set { }
        }

        /// <inheritdoc />
        public override TransformMatrix ToMatrix()
        {
            var matrix = Identity();
            matrix[0, 1] = Math.Tan(_ax.To("rad").Value);
            return CreateMatrix(matrix);
        }

        /// <summary>
        /// Returns a string of the skew transform.
        /// </summary>
        public override String ToString()
        {
            return "skewX(" + _ax.ToString() + ")";
        }
    }

    /// <summary>
    /// Represents the skewY() transform.
    /// </summary>
    /// <see href="https://drafts.css-houdini.org/css-typed-om/#CSSSkewY" />
    [DomName("CSSSkewY")]
    public sealed class CssSkewY : CssTransformComponent
    {
        private CssNumericValue _ay;

        /// <summary>
        /// Created a new skew transform value.
        /// </summary>
        /// <param name="ay">The vertical angle.</param>
        [DomConstructor]
        public CssSkewY(CssNumericValue ay)
            : base(true)
        {
            _ay = Require(ay, nameof(ay), IsAngle, "an angle");
        }

        /// <summary>
        /// Gets or sets the vertical angle.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="value" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentException"><paramref name="value" /> is not an angle.</exception>
        [DomName("ay")]
        public CssNumericValue Ay
        {
            get => _ay;
            set => _ay = Require(value, nameof(value), IsAngle, "an angle");
        }

        /// <inheritdoc />
        public override Boolean Is2D
        {
            // Like CssSkew, skewY is always 2D, and the setter does nothing.
            get => true;
            set { }
        }

        /// <inheritdoc />
        public override TransformMatrix ToMatrix()
        {
            var matrix = Identity();
            // The y skew goes into row 1, column 0 as tan(ay).
            matrix[1, 0] = Math.Tan(_ay.To("rad").Value);
            return CreateMatrix(matrix);
        }

        /// <summary>
        /// Returns a string of the skew transform.
        /// </summary>
        public override String ToString()
        {
            return "skewY(" + _ay.ToString() + ")";
        }
    }
}
