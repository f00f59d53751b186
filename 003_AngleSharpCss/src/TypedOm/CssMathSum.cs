/*
 * Represents the addition of one or more numeric values. Its type comes from AddTypes, so all
 * operands must have a compatible type. Serialization joins the operands with " + ", and writes a
 * CssMathNegate operand as " - " followed by its inner value. Reduction gathers every operand's
 * sum items through AddTo and fails as a whole when any operand cannot be reduced.
 */
using AngleSharp.Attributes;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace AngleSharp.Css.TypedOm
{
    /// <summary>
    /// Represents a set of CSS numeric values as a sum calculation of values (aka addition).
    /// </summary>
    [DomName("CSSMathSum")]
    public sealed class CssMathSum : CssMathValue
    {
        #region Fields

        private readonly CssNumericArray _values;

        #endregion

        #region ctor

        /// <summary>
        /// AddTypes throws an ArgumentException for operands that cannot be added, such as a length
        /// and a time, before any value is stored.
        /// </summary>
        [DomConstructor]
        public CssMathSum(params CssNumericValue[] values)
            : base(AddTypes(values))
        {
            _values = new CssNumericArray(CheckArguments(values));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the list of values provided to the function.
        /// </summary>
        [DomName("values")]
        public CssNumericArray Values => _values;

        /// <summary>
        /// Gets the operator used in the mathematical expression.
        /// </summary>
        public override CssMathOperator Operator => CssMathOperator.Sum;

        #endregion

        #region Internal Methods

        internal override void Serialize(StringBuilder sb, Boolean nested, Boolean parenless)
        {
            Open(sb, nested, parenless);
            // The first operand is written without a leading operator. Construction guarantees
            // that there is at least one.
            _values[0].Serialize(sb, true, false);

            for (Int32 i = 1; i < _values.Length; i++)
            {
                // A negated operand after the first becomes a subtraction, so the sum of 10px and
                // negate(2px) serializes as calc(10px - 2px) rather than using " + ".
                if (_values[i] is CssMathNegate neg)
                {
                    sb.Append(" - ");
                    neg.Value.Serialize(sb, true, false);
                }
                else
                {
                    sb.Append(" + ");
                    _values[i].Serialize(sb, true, false);
                }
            }

            Close(sb, parenless);
        }

        internal override Boolean IsEqualTo(CssNumericValue other)
        {
            return other is CssMathSum sum && AreEqual(_values, sum._values);
        }

        internal override List<CssSumValueItem>? ToSumValue()
        {
            var values = new List<CssSumValueItem>();

            foreach (var value in _values)
            {
                var items = value.ToSumValue();

                if (items == null)
                {
                    // If any operand cannot be reduced, the whole sum returns null instead of a
                    // partial list.
                    return null;
                }

                foreach (var item in items)
                {
                    // Items are handed to AddTo one at a time, in operand order, building a single
                    // combined list.
                    CssSumValueItem.AddTo(values, item);
                }
            }

            return values;
        }

        #endregion
    }
}
