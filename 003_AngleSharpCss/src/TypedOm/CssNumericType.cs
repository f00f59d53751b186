/*
 * Tracks a CSS numeric type as integer exponents for seven base types, plus an optional percent
 * hint. ForUnit sets the unit's base-type exponent to 1. Add needs both sides to end up with equal
 * exponents, possibly after folding the percent exponent into another base type. Multiply sums the
 * exponents, and Invert negates them. Equals compares both the exponents and the hint. The
 * combining operations work on clones, so they never change the instances passed to them.
 */
using AngleSharp.Attributes;
using System;

namespace AngleSharp.Css.TypedOm
{
    /// <summary>
    /// Provides information about the type of a CSSNumericValue.
    /// </summary>
    [DomName("CSSNumericType")]
    public sealed class CssNumericType : IEquatable<CssNumericType>
    {
        /// <summary>
        /// There is one exponent slot per base type, indexed by casting the CssNumericBaseType
        /// value to an integer.
        /// </summary>
        private const Int32 BaseTypeCount = 7;

        private readonly Int32[] _exponents;
        /// <summary>
        /// Records which base type percentages are folded into after a percentage was combined with
        /// another type. Null means no hint.
        /// </summary>
        private CssNumericBaseType? _percentHint;

        private CssNumericType(Int32[] exponents, CssNumericBaseType? percentHint)
        {
            _exponents = exponents;
            _percentHint = percentHint;
        }

        internal static CssNumericType Empty()
        {
            return new CssNumericType(new Int32[BaseTypeCount], null);
        }

        internal static CssNumericType ForUnit(String unit)
        {
            var type = Empty();
            var baseType = CssUnits.GetBaseType(unit);

            // When GetBaseType returns null, every exponent stays zero and the type counts as a
            // plain number.
            if (baseType != null)
            {
                type._exponents[(Int32)baseType] = 1;
            }

            return type;
        }

        [DomName("length")]
        public Int32? Length => Get(CssNumericBaseType.Length);

        [DomName("angle")]
        public Int32? Angle => Get(CssNumericBaseType.Angle);

        [DomName("time")]
        public Int32? Time => Get(CssNumericBaseType.Time);

        [DomName("frequency")]
        public Int32? Frequency => Get(CssNumericBaseType.Frequency);

        [DomName("resolution")]
        public Int32? Resolution => Get(CssNumericBaseType.Resolution);

        [DomName("flex")]
        public Int32? Flex => Get(CssNumericBaseType.Flex);

        [DomName("percent")]
        public Int32? Percent => Get(CssNumericBaseType.Percent);

        [DomName("percentHint")]
        public CssNumericBaseType? PercentHint => _percentHint;

        public Int32? Get(CssNumericBaseType baseType)
        {
            var exponent = _exponents[(Byte)baseType];
            // A zero exponent is reported as null, so a plain length has Length 1 and Angle null.
            return exponent != 0 ? exponent : null;
        }

        /// <summary>
        /// A number has no percent hint and all exponents zero.
        /// </summary>
        internal Boolean IsNumber => _percentHint is null && IsEmpty();

        internal Boolean Matches(CssNumericBaseType baseType)
        {
            // For Percent the hint is ignored. For any other base type the type must also carry no
            // hint.
            return Matches(baseType, baseType == CssNumericBaseType.Percent);
        }

        internal Boolean MatchesLengthPercentage()
        {
            // Accepts a pure percentage, or a pure length whose hint is absent or Length. Adding
            // 10px and 5% yields length 1 with hint Length, which passes.
            return Matches(CssNumericBaseType.Percent) || Matches(CssNumericBaseType.Length, _percentHint is null || _percentHint == CssNumericBaseType.Length);
        }

        private Boolean Matches(CssNumericBaseType baseType, Boolean ignoreHint)
        {
            for (var i = 0; i < BaseTypeCount; i++)
            {
                var exponent = _exponents[i];
                var expected = i == (Byte)baseType ? 1 : 0;

                if (exponent != expected)
                {
                    return false;
                }
            }

            // The target base type must have exponent exactly 1 and every other slot 0, so area
            // (length 2) never matches Length.
            return ignoreHint || _percentHint is null;
        }

        internal static CssNumericType? Add(CssNumericType first, CssNumericType second)
        {
            var a = first.Clone();
            var b = second.Clone();

            // Two different hints cannot be reconciled, so the sum is invalid.
            if (a._percentHint != null && b._percentHint != null && a._percentHint != b._percentHint)
            {
                return null;
            }

            // A hint on one side is applied to the other, so both are compared with percentages
            // folded the same way.
            if (a._percentHint != null)
            {
                b.ApplyPercentHint(a._percentHint.Value);
            }
            else if (b._percentHint != null)
            {
                a.ApplyPercentHint(b._percentHint.Value);
            }

            if (a.HasSameExponents(b))
            {
                return a;
            }

            var percent = a.Has(CssNumericBaseType.Percent) || b.Has(CssNumericBaseType.Percent);
            var others = a.HasOtherThanPercent() || b.HasOtherThanPercent();

            if (percent && others)
            {
                // Tries each non-percent base type as a hint. Adding {length 1} and {percent 1}
                // fails for every hint but Length, where the percent moves to length and both
                // become {length 1}, hint Length.
                for (var i = 0; i < BaseTypeCount; i++)
                {
                    var hint = (CssNumericBaseType)i;

                    if (hint == CssNumericBaseType.Percent)
                    {
                        continue;
                    }

                    var previous = a.Clone();
                    var next = b.Clone();

                    previous.ApplyPercentHint(hint);
                    next.ApplyPercentHint(hint);

                    if (previous.HasSameExponents(next))
                    {
                        return previous;
                    }
                }
            }

            return null;
        }

        internal static CssNumericType? Multiply(CssNumericType first, CssNumericType second)
        {
            var a = first.Clone();
            var b = second.Clone();

            // Multiplication follows the same hint reconciliation as Add before the exponents are
            // summed.
            if (a._percentHint != null && b._percentHint != null && a._percentHint != b._percentHint)
            {
                return null;
            }

            if (a._percentHint != null)
            {
                b.ApplyPercentHint(a._percentHint.Value);
            }
            else if (b._percentHint != null)
            {
                a.ApplyPercentHint(b._percentHint.Value);
            }

            for (var i = 0; i < BaseTypeCount; i++)
            {
                // Exponents add per base type: length times length gives length 2, and length
                // times an inverted time gives length 1, time -1.
                a._exponents[i] += b._exponents[i];
            }

            return a;
        }

        internal CssNumericType Invert()
        {
            var type = Clone();

            for (var i = 0; i < BaseTypeCount; i++)
            {
                // Negating each exponent turns length 1 into length -1, and the percent hint is
                // kept.
                type._exponents[i] = -type._exponents[i];
            }

            return type;
        }

        public Boolean Equals(CssNumericType? other)
        {
            // Two types with equal exponents but different percent hints are not equal.
            return other != null &&
                other._percentHint == _percentHint &&
                HasSameExponents(other);
        }

        public override Boolean Equals(Object? obj) => Equals(obj as CssNumericType);

        public override Int32 GetHashCode()
        {
            // The hint is offset by 1, so a null hint hashes differently from the enum value 0.
            // Each exponent is then mixed in with a factor of 31.
            var value = _percentHint is null ? 0 : ((Int32)_percentHint.Value) + 1;

            for (var i = 0; i < BaseTypeCount; i++)
            {
                value = (value * 31) + _exponents[i];
            }

            return value;
        }

        private CssNumericType Clone()
        {
            // The exponent array is cloned because Add, Multiply and ApplyPercentHint change
            // exponents in place.
            return new CssNumericType((Int32[])_exponents.Clone(), _percentHint);
        }

        private Boolean Has(CssNumericBaseType baseType)
        {
            return _exponents[(Byte)baseType] != 0;
        }

        private Boolean IsEmpty()
        {
            for (var i = 0; i < BaseTypeCount; i++)
            {
                if (_exponents[i] != 0)
                {
                    return false;
                }
            }

            return true;
        }

        private Boolean HasOtherThanPercent()
        {
            for (var i = 0; i < BaseTypeCount; i++)
            {
                if (i != (Byte)CssNumericBaseType.Percent && _exponents[i] != 0)
                {
                    return true;
                }
            }

            return false;
        }

        private Boolean HasSameExponents(CssNumericType other)
        {
            for (var i = 0; i < BaseTypeCount; i++)
            {
                if (_exponents[i] != other._exponents[i])
                {
                    return false;
                }
            }

            return true;
        }

        private void ApplyPercentHint(CssNumericBaseType hint)
        {
            const Int32 percentIndex = (Byte)CssNumericBaseType.Percent;

            if (hint != CssNumericBaseType.Percent)
            {
                // The percent exponent moves onto the hinted slot: {percent 1} with hint Length
                // becomes {length 1}. A Percent hint leaves the exponents unchanged and is only
                // recorded.
                _exponents[(Byte)hint] += _exponents[percentIndex];
                _exponents[percentIndex] = 0;
            }

            _percentHint = hint;
        }
    }
}
