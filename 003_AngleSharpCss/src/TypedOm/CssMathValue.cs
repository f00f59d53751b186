/*
 * Serves as the base for math expressions and holds their shared helpers. CheckArguments validates
 * and copies operand arrays. AddTypes and MultiplyTypes fold the operands' numeric types pairwise.
 * AreEqual compares operand lists in order. SerializeFunction, Open and Close write function
 * syntax and calc() wrappers. Subclass constructors run a type combiner in the base-constructor
 * argument and then CheckArguments for the stored copy.
 */
using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace AngleSharp.Css.TypedOm
{
    /// <summary>
    /// Represents a CSS numeric value as a mathematical operation of one or more values.
    /// </summary>
    [DomName("CSSMathValue")]
    public abstract class CssMathValue : CssNumericValue
    {
        #region ctor

        internal CssMathValue(CssNumericType type)
            : base(type)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// An empty operand list raises a DOM syntax error. The returned ToArray copy means later
        /// writes to the caller's array do not reach the stored operands.
        /// </summary>
        internal static CssNumericValue[] CheckArguments(CssNumericValue[] values)
        {
            if (Check(values).Length == 0)
            {
                throw new DomException(DomError.Syntax);
            }

            return values.ToArray();
        }

        internal static CssNumericType AddTypes(params CssNumericValue[] values)
        {
            return CombineTypes(values, CssNumericType.Add);
        }

        internal static CssNumericType MultiplyTypes(params CssNumericValue[] values)
        {
            return CombineTypes(values, CssNumericType.Multiply);
        }

        private static CssNumericType CombineTypes(CssNumericValue[] values, Func<CssNumericType, CssNumericType, CssNumericType?> combine)
        {
            // The first operand's type seeds the fold. Calling CheckArguments here makes an empty
            // list fail with the syntax error rather than an index exception.
            var type = CheckArguments(values)[0].NumericType;

            for (Int32 i = 1; i < values.Length; i++)
            {
                // Types fold left to right, so [a, b, c] becomes combine(combine(a, b), c). A null
                // at any step means the types are incompatible.
                type = combine(type, values[i].NumericType) ?? throw new ArgumentException("The types of the values are not compatible.", nameof(values));
            }

            return type;
        }

        internal static Boolean AreEqual(CssNumericArray a, CssNumericArray b)
        {
            // Equality is positional, so max(1px, 2px) and max(2px, 1px) are not equal even though
            // they give the same result.
            if (a.Length != b.Length)
            {
                return false;
            }

            for (Int32 i = 0; i < a.Length; i++)
            {
                if (!a[i].IsEqualTo(b[i]))
                {
                    return false;
                }
            }

            return true;
        }

        internal static void SerializeFunction(StringBuilder sb, String name, System.Collections.Generic.IEnumerable<CssNumericValue> values)
        {
            var comma = false;
            sb.Append(name).Append('(');

            foreach (var value in values)
            {
                if (comma)
                {
                    sb.Append(", ");
                }

                // Arguments are written nested and parenless, so a compound argument appears bare,
                // as in max(1px + 2%, 3px).
                value.Serialize(sb, true, true);
                comma = true;
            }

            sb.Append(')');
        }

        internal static void Open(StringBuilder sb, Boolean nested, Boolean parenless)
        {
            if (!parenless)
            {
                // A top-level expression opens with calc( and a nested one with a plain
                // parenthesis. Close adds the matching ) in both cases, and neither writes
                // anything when parenless is set.
                sb.Append(nested ? "(" : "calc(");
            }
        }

        internal static void Close(StringBuilder sb, Boolean parenless)
        {
            if (!parenless)
            {
                sb.Append(')');
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the operator that the object represents.
        /// </summary>
        [DomName("operator")]
        public abstract CssMathOperator Operator { get; }

        #endregion
    }
}
