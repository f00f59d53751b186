using AngleSharp.Attributes;
using AngleSharp.Css.Values;
using System;

namespace AngleSharp.Css.TypedOm
{
    /// <summary>
    /// Represents the CSSScale transform component.
    /// </summary>
    /// <see href="https://drafts.css-houdini.org/css-typed-om/#CSSScale" />
    [DomName("CSSScale")]
    public sealed class CssScale : CssTransformComponent
    {
        private CssNumericValue _x;
        private CssNumericValue _y;
        private CssNumericValue _z;

        /// <summary>
        /// Created a new scale transform value.
        /// </summary>
        /// <param name="x">The scale factor x.</param>
        /// <param name="y">The scale factor y.</param>
        /// <param name="z">The scale factor z.</param>
        [DomConstructor]
        public CssScale(CssNumericValue x, CssNumericValue y, CssNumericValue? z = null)
            : base(z == null)
        {
            _x = Require(x, nameof(x), IsNumber, "a number");
            _y = Require(y, nameof(y), IsNumber, "a number");
            _z = z == null ? (CssNumericValue)1d : Require(z, nameof(z), IsNumber, "a number");
        }

        /// <summary>
        /// Gets or sets the scale factor x.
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
        /// Gets or sets the scale factor y.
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
        /// Gets or sets the scale factor z.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="value" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentException"><paramref name="value" /> is not a number.</exception>
        [DomName("z")]
        public CssNumericValue Z
        {
            get => _z;
            set => _z = Require(value, nameof(value), IsNumber, "a number");
        }

        /// <inheritdoc />
        public override TransformMatrix ToMatrix()
        {
            var matrix = Identity();
            matrix[0, 0] = _x.To("number").Value;
            matrix[1, 1] = _y.To("number").Value;
            // In 2D the stored z is ignored, so a z set through the setter has no effect on the
            // matrix until Is2D becomes false.
            matrix[2, 2] = Is2D ? 1d : _z.To("number").Value;
            return CreateMatrix(matrix);
        }

        /// <summary>
        /// Returns a string of the scale transform.
        /// </summary>
        public override String ToString()
        {
            // The text form follows Is2D, not whether z differs from 1.
            return Is2D ? "scale(" + Join([_x, _y]) + ")" : "scale3d(" + Join([_x, _y, _z]) + ")";
        }
    }
}
