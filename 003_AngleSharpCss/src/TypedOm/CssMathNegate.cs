/*
 * Wraps one numeric value as its negation. The wrapped value's numeric type is kept, because
 * negating does not change the unit. Serialization writes a leading minus sign. Reduction to sum
 * items flips the sign of every item the inner value yields.
 */
using AngleSharp.Attributes;
using System;
using System.Collections.Generic;
using System.Text;

namespace AngleSharp.Css.TypedOm
{
    /// <summary>
    /// Represents a CSS numeric value as a negation of a value.
    /// </summary>
    [DomName("CSSMathNegate")]
    public sealed class CssMathNegate : CssMathValue
    {
        #region Fields

        private readonly CssNumericValue _value;

        #endregion

        #region ctor

        /// <summary>
        /// The null check runs inside the base-constructor argument, so a null value throws before
        /// its NumericType is read.
        /// </summary>
        [DomConstructor]
        public CssMathNegate(CssNumericValue value)
            : base((value ?? throw new ArgumentNullException(nameof(value))).NumericType)
        {
            _value = value;
        }
       
        #endregion

        #region Properties

        /// <summary>
        /// Gets the value provided to the function.
        /// </summary>
        [DomName("value")]
        public CssNumericValue Value => _value;

        /// <summary>
        /// Gets the operator used in the mathematical expression.
        /// </summary>
        public override CssMathOperator Operator => CssMathOperator.Negate;

        #endregion

        #region Internal Methods

        internal override void Serialize(StringBuilder sb, Boolean nested, Boolean parenless)
        {
            Open(sb, nested, parenless);
            sb.Append('-');
            // The inner value is written as nested, so a compound operand gets plain parentheses
            // instead of calc(), as in -(1px + 2%).
            _value.Serialize(sb, true, false);
            Close(sb, parenless);
        }

        internal override Boolean IsEqualTo(CssNumericValue other)
        {
            return other is CssMathNegate negate && _value.IsEqualTo(negate._value);
        }

        internal override List<CssSumValueItem>? ToSumValue()
        {
            var items = _value.ToSumValue();

            // A null from the inner value is returned as is, so a negation of something that
            // cannot be reduced cannot be reduced either.
            if (items != null)
            {
                foreach (var item in items)
                {
                    // Signs are flipped in place on the list the inner value returned; items 5px
                    // and 2% become -5px and -2%.
                    item.Value = -item.Value;
                }
            }

            return items;
        }

        #endregion
    }
}
