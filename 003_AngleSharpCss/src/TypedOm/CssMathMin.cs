using AngleSharp.Attributes;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace AngleSharp.Css.TypedOm
{
    /// <summary>
    /// Represents a set of CSS numeric values as a min() calculation of values.
    /// </summary>
    [DomName("CSSMathMin")]
    public sealed class CssMathMin : CssMathValue
    {
        #region Fields
                      
        private readonly CssNumericArray _values;

        #endregion

        #region ctor

        /// <summary>
        /// Types are combined as for addition, so min(1px, 2s) throws because length and time
        /// cannot be added.
        /// </summary>
        [DomConstructor]
        public CssMathMin(params CssNumericValue[] values)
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
        public override CssMathOperator Operator => CssMathOperator.Min;

        #endregion

        #region Internal Methods

        internal override void Serialize(StringBuilder sb, Boolean nested, Boolean parenless)
        {
            SerializeFunction(sb, "min", _values);
        }

        internal override Boolean IsEqualTo(CssNumericValue other)
        {
            return other is CssMathMin min && AreEqual(_values, min._values);
        }

        internal override List<CssSumValueItem>? ToSumValue()
        {
            // Null means at least one argument could not be reduced to comparable items, so the
            // minimum is unknown.
            var items = CssSumValueItem.GetComparableItems(_values);

            if (items != null)
            {
                // Ties keep the first item because the ordering is stable; only that single item
                // is returned.
                var min = items.OrderBy(m => m.Value).First();
                return new List<CssSumValueItem> { min };
            }

            return null;
        }

        #endregion
    }
}
