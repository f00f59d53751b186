/*
 * Represents the multiplication of one or more numeric values. Its numeric type comes from
 * multiplying the operands' types, so unit exponents add up. Serialization joins the operands with
 * " * ", and writes any CssMathInvert operand as " / " followed by its inner value. Reduction to
 * sum items multiplies out every operand's items in turn, like expanding brackets, and fails as a
 * whole if any operand cannot be reduced.
 */
using AngleSharp.Attributes;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace AngleSharp.Css.TypedOm
{
    /// <summary>
    /// Represents a set of CSS numeric values as a product calculation of values (aka multiplication).
    /// </summary>
    [DomName("CSSMathProduct")]
    public sealed class CssMathProduct : CssMathValue
    {
        #region Fields

        private readonly CssNumericArray _values;

        #endregion

        #region ctor

        /// <summary>
        /// MultiplyTypes runs in the base-constructor argument, so an empty or type-incompatible
        /// operand list throws before _values is assigned.
        /// </summary>
        [DomConstructor]
        public CssMathProduct(params CssNumericValue[] values)
            : base(MultiplyTypes(values))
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
        public override CssMathOperator Operator => CssMathOperator.Product;

        #endregion

        #region Internal Methods

        internal override void Serialize(StringBuilder sb, Boolean nested, Boolean parenless)
        {
            Open(sb, nested, parenless);
            // Reading index 0 relies on construction rejecting an empty operand list; the first
            // operand never gets an operator in front of it.
            _values[0].Serialize(sb, true, false);

            for (Int32 i = 1; i < _values.Length; i++)
            {
                // An inverted operand after the first is printed as a divisor, so the product of
                // 10px and invert(2) reads calc(10px / 2).
                if (_values[i] is CssMathInvert inv)
                {
                    sb.Append(" / ");
                    inv.Value.Serialize(sb, true, false);
                }
                else
                {
                    sb.Append(" * ");
                    _values[i].Serialize(sb, true, false);
                }
            }

            Close(sb, parenless);
        }

        internal override Boolean IsEqualTo(CssNumericValue other)
        {
            return other is CssMathProduct product && AreEqual(_values, product._values);
        }

        internal override List<CssSumValueItem>? ToSumValue()
        {
            // The accumulator starts as a single unitless 1, the multiplicative identity, so
            // multiplying by the first operand's items reproduces them.
            var values = new List<CssSumValueItem>() { CssSumValueItem.Create(1f, "number") };

            foreach (var value in _values)
            {
                var items = value.ToSumValue();

                if (items == null)
                {
                    // One operand that cannot be reduced makes the whole product unreducible.
                    return null;
                }

                var temp = new List<CssSumValueItem>();

                foreach (var item in values)
                {
                    foreach (var newItem in items)
                    {
                        // Each accumulated item is combined with each new item by Multiply, and
                        // AddTo gathers the results. Two items times three items yields up to six
                        // products before merging.
                        CssSumValueItem.AddTo(temp, CssSumValueItem.Multiply(item, newItem));
                    }
                }

                // The expanded list replaces the accumulator, so the next operand multiplies
                // against everything so far.
                values = temp;
            }

            return values;
        }

        #endregion
    }
}
