using AngleSharp.Attributes;
using AngleSharp.Css.Values;
using System;

namespace AngleSharp.Css.TypedOm
{
    /// <summary>
    /// Represents the CSSRotate transform component.
    /// </summary>
    /// <see href="https://drafts.css-houdini.org/css-typed-om/#CSSRotate" />
    [DomName("CSSRotate")]
    public sealed class CssRotate : CssTransformComponent
    {
        private CssNumericValue _x;
        private CssNumericValue _y;
        private CssNumericValue _z;
        private CssNumericValue _angle;

        /// <summary>
        /// Created a new rotate transform value.
        /// </summary>
        [DomConstructor]
        public CssRotate(CssNumericValue angle)
            : base(true)
        {
            // The single-argument form rotates around the z axis, written here as the vector (0,
            // 0, 1), and marks itself as 2D.
            _x = (CssNumericValue)0d;
            _y = (CssNumericValue)0d;
            _z = (CssNumericValue)1d;
            _angle = Require(angle, nameof(angle), IsAngle, "an angle");
        }

        /// <summary>
        /// Created a new rotate transform value.
        /// </summary>
        /// <param name="x">The x coordinate.</param>
        /// <param name="y">The y coordinate.</param>
        /// <param name="z">The z coordinate.</param>
        /// <param name="angle">The angle.</param>
        [DomConstructor]
        public CssRotate(CssNumericValue x, CssNumericValue y, CssNumericValue z, CssNumericValue angle)
            : base(false)
        {
            _x = Require(x, nameof(x), IsNumber, "a number");
            _y = Require(y, nameof(y), IsNumber, "a number");
            _z = Require(z, nameof(z), IsNumber, "a number");
            _angle = Require(angle, nameof(angle), IsAngle, "an angle");
        }

        /// <summary>
        /// Gets or sets the x coordinate.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="value" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentException"><paramref name="value" /> is not a number.</exception>
        [DomName("x")]
        public CssNumericValue X
        {
            get => _x;
            set => _x = Require(value, nameof(value), IsNumber, "a number");
        }

        /// <summary>
        /// Gets or sets the y coordinate.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="value" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentException"><paramref name="value" /> is not a number.</exception>
        [DomName("y")]
        public CssNumericValue Y
        {
            get => _y;
            set => _y = Require(value, nameof(value), IsNumber, "a number");
        }

        /// <summary>
        /// Gets or sets the z coordinate.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="value" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentException"><paramref name="value" /> is not a number.</exception>
        [DomName("z")]
        public CssNumericValue Z
        {
            get => _z;
            set => _z = Require(value, nameof(value), IsNumber, "a number");
        }

        /// <summary>
        /// Gets or sets the angle.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="value" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentException"><paramref name="value" /> is not an angle.</exception>
        [DomName("angle")]
        public CssNumericValue Angle
        {
            get => _angle;
            set => _angle = Require(value, nameof(value), IsAngle, "an angle");
        }

        /// <inheritdoc />
        public override TransformMatrix ToMatrix()
        {
            var angle = _angle.To("rad").Value;
            // In 2D the stored axis is ignored and z is forced to 1, so axis values set later
            // through the setters have no effect until Is2D is false.
            var x = Is2D ? 0.0 : _x.To("number").Value;
            var y = Is2D ? 0.0 : _y.To("number").Value;
            var z = Is2D ? 1.0 : _z.To("number").Value;
            var length = Math.Sqrt(x * x + y * y + z * z);

            // A zero axis vector, such as rotate3d(0, 0, 0, 45deg), cannot be normalized, so it
            // yields the identity and no rotation.
            if (length == 0)
            {
                return CreateMatrix(Identity());
            }

            x /= length;
            y /= length;
            z /= length;

            var sine = Math.Sin(angle);
            var cosine = Math.Cos(angle);
            var oneMinusCosine = 1 - cosine;
            var matrix = Identity();

            // This is the standard axis-angle rotation matrix for the unit axis (x, y, z). For
            // example, rotating 90deg around z gives m00 = 0, m01 = -1, m10 = 1 and m11 = 0.
            matrix[0, 0] = x * x * oneMinusCosine + cosine;
            matrix[0, 1] = y * x * oneMinusCosine - z * sine;
            matrix[0, 2] = z * x * oneMinusCosine + y * sine;
            matrix[1, 0] = x * y * oneMinusCosine + z * sine;
            matrix[1, 1] = y * y * oneMinusCosine + cosine;
            matrix[1, 2] = z * y * oneMinusCosine - x * sine;
            matrix[2, 0] = x * z * oneMinusCosine - y * sine;
            matrix[2, 1] = y * z * oneMinusCosine + x * sine;
            matrix[2, 2] = z * z * oneMinusCosine + cosine;

            return CreateMatrix(matrix);
        }

        /// <summary>
        /// Returns a string of the rotate transform.
        /// </summary>
        public override String ToString()
        {
            // The 2D form writes only the angle, and any stored axis is left out of the text.
            return Is2D ? "rotate(" + _angle.ToString() + ")" : "rotate3d(" + Join([_x, _y, _z, _angle]) + ")";
        }
    }
}
