using AngleSharp.Attributes;
using AngleSharp.Css.Values;
using System;

namespace AngleSharp.Css.TypedOm
{
    /// <summary>
    /// Represents CSS values that are lengths or percentages.
    /// </summary>
    /// <see href="https://drafts.css-houdini.org/css-typed-om/#CSSPositionValue" />
    [DomName("CSSPositionValue")]
    public sealed class CssPositionValue : CssStyleValue
    {
        /// <summary>
        /// Both offsets must always match length-percentage. The constructor and both setters
        /// enforce this through Validate.
        /// </summary>
        private CssNumericValue _x;
        private CssNumericValue _y;

        /// <summary>
        /// Creates a new position with the given components.
        /// </summary>
        /// <param name="x">The x-offset.</param>
        /// <param name="y">The y-offset.</param>
        [DomConstructor]
        public CssPositionValue(CssNumericValue x, CssNumericValue y)
        {
            _x = Validate(x, nameof(x));
            _y = Validate(y, nameof(y));
        }

        /// <summary>
        /// Gets or sets the x-position.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="value" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentException"><paramref name="value" /> is not a length or a percentage.</exception>
        [DomName("x")]
        public CssNumericValue X
        {
            get => _x;
            set => _x = Validate(value, nameof(value));
        }

        /// <summary>
        /// Gets or sets the y-position.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="value" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentException"><paramref name="value" /> is not a length or a percentage.</exception>
        [DomName("y")]
        public CssNumericValue Y
        {
            get => _y;
            set => _y = Validate(value, nameof(value));
        }

        /// <inheritdoc />
        public override String ToString()
        {
            return _x.ToString() + " " + _y.ToString();
        }

        private static CssNumericValue Validate(CssNumericValue value, String name)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }

            // The check is on the numeric type, not on the concrete class, so a calc mix such as
            // 10px + 5% is allowed.
            if (!value.NumericType.MatchesLengthPercentage())
            {
                throw new ArgumentException("The offset has to be a length or percentage.", name);
            }

            return value;
        }
    }
}
