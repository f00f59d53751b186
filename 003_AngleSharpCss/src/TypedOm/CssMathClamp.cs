namespace AngleSharp.Css.TypedOm
{
    using AngleSharp.Attributes;
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// Objects of this class represents parsed arithmetic clamp expressions.
    /// </summary>
    [DomName("CSSMathClamp")]
    public sealed class CssMathClamp : CssMathValue
    {
        #region Fields

        private readonly CssNumericValue _lower;
        private readonly CssNumericValue _value;
        private readonly CssNumericValue _upper;

        #endregion

        #region ctor

        /// <summary>
        /// Creates a new math value with all required values.
        /// </summary>
        [DomConstructor]
        public CssMathClamp(CssNumericValue lower, CssNumericValue value, CssNumericValue upper)
            : base(AddTypes(lower, value, upper))
        {
            _lower = lower;
            _value = value;
            _upper = upper;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the lower clamp bound.
        /// </summary>
        [DomName("lower")]
        public CssNumericValue Lower => _lower;

        /// <summary>
        /// Gets the evaluated value between the clamp bounds.
        /// </summary>
        [DomName("value")]
        public CssNumericValue Value => _value;

        /// <summary>
        /// Gets the upper clamp bound.
        /// </summary>
        [DomName("upper")]
        public CssNumericValue Upper => _upper;

        /// <summary>
        /// Gets the math operator for the value.
        /// </summary>
        public override CssMathOperator Operator => CssMathOperator.Clamp;

        #endregion

        #region Methods

        /// <summary>
        /// Always written as a clamp(lower, value, upper) function; the nesting flags make no
        /// difference here.
        /// </summary>
        internal override void Serialize(StringBuilder sb, Boolean nested, Boolean parenless)
        {
            SerializeFunction(sb, "clamp", new[] { _lower, _value, _upper });
        }

        /// <summary>
        /// Two clamps are equal only when their bounds and values match position by position, so
        /// swapping lower and upper produces a different value.
        /// </summary>
        internal override Boolean IsEqualTo(CssNumericValue other)
        {
            return other is CssMathClamp math &&
                   _lower.IsEqualTo(math._lower) &&
                   _value.IsEqualTo(math._value) &&
                   _upper.IsEqualTo(math._upper);
        }

        /// <summary>
        /// Reduces to a single sum item only when all three arguments resolve to comparable items;
        /// otherwise the result is null, just as it is for non-comparable input.
        /// </summary>
        internal override List<CssSumValueItem> ToSumValue()
        {
            var items = CssSumValueItem.GetComparableItems(new CssNumericValue[] { _lower, _value, _upper });

            if (items is null)
            {
                return null;
            }

            // The result keeps the middle item's units. Lower is applied last, so it wins when the
            // bounds cross: lower 10, value 5, upper 8 gives max(10, min(5, 8)) = 10.
            var result = items[1];
            result.Value = Math.Max(items[0].Value, Math.Min(items[1].Value, items[2].Value));

            return new List<CssSumValueItem>
            {
                result,
            };
        }

        #endregion
    }
}
