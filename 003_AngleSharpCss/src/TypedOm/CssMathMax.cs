using AngleSharp.Attributes;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace AngleSharp.Css.TypedOm
{
    /// <summary>
    /// Represents a set of CSS numeric values as a max() calculation of values.
    /// </summary>
    [DomName("CSSMathMax")]
    public sealed class CssMathMax : CssMathValue
    {
        #region Fields

        private readonly CssNumericArray _values;

        #endregion

        #region ctor

        /// <summary>
        /// The base type is computed from the raw arguments first, so incompatible unit types throw
        /// ArgumentException before the values are stored.
        /// </summary>
        [DomConstructor]
        public CssMathMax(params CssNumericValue[] values)
            : base(AddTypes(values))
        {
            // The arguments are copied, so changing the caller's array later does not alter this
            // value.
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
        public override CssMathOperator Operator => CssMathOperator.Max;

        #endregion

        #region Internal Methods

        internal override void Serialize(StringBuilder sb, Boolean nested, Boolean parenless)
        {
            SerializeFunction(sb, "max", _values);
        }

        internal override Boolean IsEqualTo(CssNumericValue other)
        {
            return other is CssMathMax max && AreEqual(_values, max._values);
        }

        internal override List<CssSumValueItem>? ToSumValue()
        {
            // Null means at least one argument could not be reduced to comparable items, so the
            // maximum is unknown.
            var items = CssSumValueItem.GetComparableItems(_values);

            if (items != null)
            {
                // Ties keep the later item because the ordering is stable and Last is taken; only
                // that single item is returned.
                var max = items.OrderBy(m => m.Value).Last();
                return new List<CssSumValueItem> { max };
            }

            return null;
        }

        #endregion
    }
}
