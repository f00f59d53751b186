/*
 * Represents 1 divided by a numeric value. The constructor rejects a null operand before inverting
 * its numeric type for the base class, Serialize writes the division form, and ToSumValue computes
 * the reciprocal when the operand reduces to a single term.
 */
namespace AngleSharp.Css.TypedOm
{
    using AngleSharp.Attributes;
    using System;
    using System.Text;

    /// <summary>
    /// Objects of this class represents parsed arithmetic inversion expressions.
    /// </summary>
    [DomName("CSSMathInvert")]
    public sealed class CssMathInvert : CssMathValue
    {
        #region Fields

        private readonly CssNumericValue _value;

        #endregion

        #region ctor

        /// <summary>
        /// Creates a new math value with all required values.
        /// </summary>
        [DomConstructor]
        public CssMathInvert(CssNumericValue value)
            : base((value ?? throw new ArgumentNullException(nameof(value))).NumericType.Invert())
        {
            _value = value;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the evaluated value.
        /// </summary>
        [DomName("value")]
        public CssNumericValue Value => _value;

        /// <summary>
        /// Gets the math operator for the value.
        /// </summary>
        public override CssMathOperator Operator => CssMathOperator.Invert;

        #endregion

        #region Methods

        /// <summary>
        /// The operand is always serialized with nested true and parenless false, whatever flags
        /// this node received, so for an operand 2px the text between Open and Close reads 1 / 2px.
        /// </summary>
        internal override void Serialize(StringBuilder sb, Boolean nested, Boolean parenless)
        {
            Open(sb, nested, parenless);
            sb.Append("1 / ");
            _value.Serialize(sb, nested: true, parenless: false);
            Close(sb, parenless);
        }

        internal override Boolean IsEqualTo(CssNumericValue other)
        {
            return other is CssMathInvert math &&
                   _value.IsEqualTo(math._value);
        }

        /// <summary>
        /// Only an operand that reduces to exactly one sum term can be inverted; an empty or
        /// multi-term sum returns null. The term's value becomes its reciprocal and each unit
        /// exponent is negated, so 4 with {px: 1} becomes 0.25 with {px: -1}. A zero value yields
        /// an infinity under double division.
        /// </summary>
        internal override System.Collections.Generic.List<CssSumValueItem> ToSumValue()
        {
            var total = _value.ToSumValue();

            if (total is null || total.Count != 1)
            {
                return null;
            }

            var value = total[0];
            var units = new System.Collections.Generic.SortedDictionary<String, Int32>(StringComparer.Ordinal);

            foreach (var item in value.Units)
            {
                units[item.Key] = -item.Value;
            }

            return new System.Collections.Generic.List<CssSumValueItem>(1)
            {
                new CssSumValueItem(1.0 / value.Value, units),
            };
        }

        #endregion
    }
}
