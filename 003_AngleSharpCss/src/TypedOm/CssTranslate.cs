/*
 * Translation component with length-percentage x and y and a length z, each checked by Require in
 * both the constructor and the setters. It is two-dimensional exactly when no z is passed to the
 * constructor, and z is then stored as 0px. ToMatrix writes the pixel offsets into the last column
 * of an identity matrix. ToString picks the 2D or 3D function form from the current flag.
 */
using System;
using AngleSharp.Attributes;
using AngleSharp.Css.Values;

namespace AngleSharp.Css.TypedOm
{
    /// <summary>
    /// The CSS translate transformation component.
    /// </summary>
    [DomName("CSSTranslate")]
    public sealed class CssTranslate : CssTransformComponent
    {
        private CssNumericValue _x;
        private CssNumericValue _y;
        private CssNumericValue _z;

        /// <inheritdoc cref="CssTransformComponent"/>
        [DomConstructor]
        public CssTranslate(CssNumericValue x, CssNumericValue y, CssNumericValue? z = null) : base(z is null)
        {
            _x = Require(x, nameof(x), IsLengthPercentage, "a length or percentage");
            _y = Require(y, nameof(y), IsLengthPercentage, "a length or percentage");
            // An absent z is stored as 0px, so the Z getter never returns null while the base flag
            // still records two dimensions.
            _z = z is null ? new CssUnitValue(0, "px") : Require(z, nameof(z), IsLength, "a length");
        }

        /// <summary>
        /// The horizontal translation.
        /// </summary>
        [DomName("x")]
        public CssNumericValue X
        {
            get => _x;
            set => _x = Require(value, nameof(value), IsLengthPercentage, "a length or percentage");
        }

        /// <summary>
        /// The vertical translation.
        /// </summary>
        [DomName("y")]
        public CssNumericValue Y
        {
            get => _y;
            set => _y = Require(value, nameof(value), IsLengthPercentage, "a length or percentage");
        }

        /// <summary>
        /// The Z translation. Zero in two dimensions.
        /// </summary>
        [DomName("z")]
        public CssNumericValue Z
        {
            get => _z;
            set => _z = Require(value, nameof(value), IsLength, "a length");
        }

        /// <inheritdoc />
        public override TransformMatrix ToMatrix()
        {
            var m = Identity();
            // Each offset is converted to px and written into column 3 of rows 0 to 2, the
            // translation part of the matrix.
            m[0, 3] = _x.To("px").Value;
            m[1, 3] = _y.To("px").Value;
            // While the flag says 2D, the stored z is ignored even if it was set through the Z
            // setter.
            m[2, 3] = Is2D ? 0.0 : _z.To("px").Value;
            return CreateMatrix(m);
        }

        /// <inheritdoc />
        public override String ToString()
        {
            // A 2D value prints two comma-joined arguments inside translate(...), and otherwise
            // three inside translate3d(...).
            return Is2D
                ? $"translate({Join(_x, _y)})"
                : $"translate3d({Join(_x, _y, _z)})";
        }
    }
}
