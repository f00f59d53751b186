using AngleSharp.Attributes;
using AngleSharp.Css.Values;
using System;

namespace AngleSharp.Css.TypedOm
{
    /// <summary>
    /// Represents a perspective() transform component.
    /// </summary>
    /// <see href="https://drafts.css-houdini.org/css-typed-om/#CSSPerspective" />
    [DomName("CSSPerspective")]
    public sealed class CssPerspective : CssTransformComponent
    {
        /// <summary>
        /// Holds either a length or the keyword "none". Validate enforces this on every assignment.
        /// </summary>
        private CssStyleValue _length;

        /// <summary>
        /// Created a new perspective transform value.
        /// </summary>
        /// <param name="length">The length, or none keyword.</param>
        [DomConstructor]
        public CssPerspective(CssStyleValue length)
            : base(false)
        {
            _length = Validate(length, nameof(length));
        }

        /// <summary>
        /// Gets or sets the perspective length.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="value" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentException"><paramref name="value" /> is not a length or the "none" keyword.</exception>
        [DomName("length")]
        public CssStyleValue Length
        {
            get => _length;
            set => _length = Validate(value, nameof(value));
        }

        /// <inheritdoc />
        public override Boolean Is2D
        {
            // A perspective is never 2D, and the setter does nothing.
            get => false;
            set { }
        }

        /// <inheritdoc />
        public override TransformMatrix ToMatrix()
        {
            var matrix = Identity();

            // The keyword "none" leaves the matrix as the identity.
            if (_length is CssNumericValue numeric)
            {
                // The distance is clamped to at least 1px, so zero or negative lengths cannot
                // divide by zero or flip the sign. For example, 0px acts as 1px and gives -1 in
                // the matrix cell.
                var distance = Math.Max(numeric.To("px").Value, 1);
                matrix[3, 2] = -1 / distance;
            }

            return CreateMatrix(matrix);
        }

        /// <summary>
        /// Returns a string of the perspective transform.
        /// </summary>
        public override String ToString()
        {
            return "perspective(" + _length.ToString() + ")";
        }

        private static CssStyleValue Validate(CssStyleValue value, String name)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }

            // The keyword match ignores case, and the value keeps its original spelling, which
            // ToString writes back out.
            if (value is CssKeywordValue keyword && keyword.Value.Equals("none", StringComparison.OrdinalIgnoreCase))
            {
                return value;
            }

            if (value is CssNumericValue numeric && IsLength(numeric.NumericType))
            {
                return value;
            }

            throw new ArgumentException("The value has to be a length or none.", name);
        }
    }
}
