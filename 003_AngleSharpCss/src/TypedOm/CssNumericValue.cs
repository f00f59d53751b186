using AngleSharp.Attributes;
using AngleSharp.Css.Dom;
using AngleSharp.Css.Parser;
using AngleSharp.Css.Values;
using AngleSharp.Dom;
using AngleSharp.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace AngleSharp.Css.TypedOm
{
    /// <summary>
    /// Represents numeric or dimensioned values in CSS.
    /// </summary>
    /// <see href="https://drafts.css-houdini.org/css-typed-om/#CSSNumericValue" />
    [DomName("CSSNumericValue")]
    public abstract class CssNumericValue : CssStyleValue, IEquatable<CssNumericValue>
    {
        /// <summary>
        /// Fixed at construction; Type() and NumericType both hand out this same value, so it never
        /// changes after the constructor runs.
        /// </summary>
        private readonly CssNumericType _type;

        /// <summary>
        /// Writes the text form into the builder; ToString always calls it with both flags false,
        /// so the top level is neither nested nor parenless.
        /// </summary>
        internal abstract void Serialize(StringBuilder sb, Boolean nested, Boolean parenless);

        internal abstract Boolean IsEqualTo(CssNumericValue other);

        /// <summary>
        /// May return null when the value cannot be reduced to a sum of unit terms; ToSum checks
        /// for that, and To only accepts a one-item result.
        /// </summary>
        internal abstract List<CssSumValueItem> ToSumValue();

        internal CssNumericValue(CssNumericType type)
        {
            _type = type;
        }

        /// <summary>
        /// Creates a new number value from the given raw value.
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>The number value</returns>
        public static implicit operator CssNumericValue(Double value)
        {
            // A bare double becomes a unitless value with the unit "number", which lets literals
            // such as 0d and 1d stand in for numeric components.
            return new CssUnitValue(value, "number");
        }

        /// <summary>
        /// Adds the provided two values to produce a sum.
        /// </summary>
        public static CssNumericValue operator +(CssNumericValue a, CssNumericValue b) => a.Add(b);

        /// <summary>
        /// Subtracts the provided second value from the first to produce a sum.
        /// </summary>
        public static CssNumericValue operator -(CssNumericValue a, CssNumericValue b) => a.Sub(b);

        /// <summary>
        /// Multiplies the provided the two values.
        /// </summary>
        public static CssNumericValue operator *(CssNumericValue a, CssNumericValue b) => a.Mul(b);

        /// <summary>
        /// Divides the provided dividend by the provided divisor producing a product.
        /// </summary>
        public static CssNumericValue operator /(CssNumericValue a, CssNumericValue b) => a.Div(b);

        /// <summary>
        /// Negates the current value.
        /// </summary>
        public static CssNumericValue operator -(CssNumericValue a) => Negate(a);

        /// <summary>
        /// Creates a new CSSNumericValue representing the sum of all of the given values along with this one.
        /// </summary>
        [DomName("add")]
        public CssNumericValue Add(params CssNumericValue[] values)
        {
            // Only this value is spliced in when it is a sum, so (a+b)+c gives a three-item sum,
            // while a+(b+c) keeps the nested sum as one operand.
            var items = Flatten<CssMathSum>(values, m => m.Values);

            // Folding happens only when every item is a plain unit value with the same unit, e.g.
            // 1px + 2px + 3px becomes 6px. With mixed units such as 1px + 2em, a symbolic sum is
            // kept.
            if (TryGetCommonUnit(items, out var unit))
            {
                var sum = items.Sum(m => ((CssUnitValue)m).Value);
                return new CssUnitValue(sum, unit);
            }

            return new CssMathSum([.. items]);
        }

        /// <summary>
        /// Creates a new CSSNumericValue representing the CSSNumericValue on which it was called with each of the given values subtracted from it.
        /// </summary>
        [DomName("sub")]
        public CssNumericValue Sub(params CssNumericValue[] values)
        {
            // Subtraction is addition of negations, so 5px - 2px becomes 5px + -2px and folds to
            // 3px. Null operands are rejected before any negation runs.
            return Add([.. Check(values).Select(Negate)]);
        }

        /// <summary>
        /// Creates a new CSSNumericValue representing the CSSNumericValue on which it was called multiplied by each of the values.
        /// </summary>
        [DomName("mul")]
        public CssNumericValue Mul(params CssNumericValue[] values)
        {
            var items = Flatten<CssMathProduct>(values, product => product.Values);

            // A product folds only when all items are unit values and at most one of them carries
            // a real unit. For example, 2 * 3px * 4 becomes 24px, while 2px * 3px stays a product.
            if (items.All(m => m is CssUnitValue))
            {
                var unitValues = items.Cast<CssUnitValue>().ToArray();
                var units = unitValues.Where(m => m.Unit != "number").ToArray();

                if (units.Length <= 1)
                {
                    var product = unitValues.Aggregate(1.0, (product, item) => product * item.Value);
                    return new CssUnitValue(product, units.Length == 1 ? units[0].Unit : "number");
                }
            }

            return new CssMathProduct([.. items]);
        }

        /// <summary>
        /// Creates a new CSSNumericValue representing the CSSNumericValue on which it was called divided by each of the given values.
        /// </summary>
        [DomName("div")]
        public CssNumericValue Div(params CssNumericValue[] values)
        {
            // Only a unitless zero is rejected here. A zero with a unit, such as 0px, is not
            // caught at this point and becomes a symbolic inverse.
            var inverted = Check(values).Select(value =>
            {
                if (value is CssUnitValue unitValue && unitValue.Unit == "number" && unitValue.Value == 0d)
                {
                    throw new ArgumentOutOfRangeException(nameof(values), "Cannot divide by zero.");
                }

                return Invert(value);
            });

            // ToArray forces the lambda to run, so a division by zero throws here, before any
            // multiplication happens.
            return Mul(inverted.ToArray());
        }

        /// <summary>
        /// Creates a new CSSNumericValue representing the minimum of the this value and each of the given values.
        /// </summary>
        [DomName("min")]
        public CssNumericValue Min(params CssNumericValue[] values)
        {
            // This value, or the items of this min(), come first, so Min on its own with no
            // arguments returns this value folded into a unit value.
            var items = Flatten<CssMathMin>(values, m => m.Values).ToArray();

            // Only same-unit operands are compared numerically. Values like min(1px, 1em) stay
            // symbolic, because comparing them needs conversion that is not done here.
            if (TryGetCommonUnit(items, out var unit))
            {
                var min = items.Min(m => ((CssUnitValue)m).Value);
                return new CssUnitValue(min, unit);
            }

            return new CssMathMin(items);
        }

        /// <summary>
        /// Creates a new CSSNumericValue representing the maximum of the this value and each of the given values.
        /// </summary>
        [DomName("max")]
        public CssNumericValue Max(params CssNumericValue[] values)
        {
            var items = Flatten<CssMathMax>(values, m => m.Values).ToArray();

            if (TryGetCommonUnit(items, out var unit))
            {
                var max = items.Max(m => ((CssUnitValue)m).Value);
                return new CssUnitValue(max, unit);
            }

            return new CssMathMax(items);
        }

        /// <summary>
        /// Determines whether a list of CSSNumericValues are equal by checking if they are the same type and canonical form.
        /// </summary>
        [DomName("equals")]
        public Boolean Equals(params CssNumericValue[] values)
        {
            // With an empty argument list this returns true, since All over an empty sequence is
            // true.
            return Check(values).All(IsEqualTo);
        }

        /// <inheritdoc />
        public Boolean Equals(CssNumericValue? other)
        {
            return other is not null && IsEqualTo(other);
        }

        /// <inheritdoc />
        public override Boolean Equals(Object? obj)
        {
            return obj is CssNumericValue other && IsEqualTo(other);
        }

        /// <inheritdoc />
        public override Int32 GetHashCode()
        {
            // The hash comes from the serialized text, so values that IsEqualTo treats as equal
            // but that serialize differently will hash differently.
            return StringComparer.Ordinal.GetHashCode(ToString());
        }

        /// <summary>
        /// Converts this value into the given unit.
        /// </summary>
        [DomName("to")]
        public CssUnitValue To(String unit)
        {
            var target = ValidateUnit(unit);

            // Conversion needs the value to reduce to exactly one sum term with a single unit. For
            // example, calc(1px + 1em) throws, while 1in converted to px succeeds if CssUnits
            // knows that conversion.
            if (ToSumValue() is [var item])
            {
                var source = item.GetSingleUnit();

                if (source is not null && CssUnits.TryConvert(item.Value, source, target, out var converted))
                {
                    return new CssUnitValue(converted, target);
                }
            }

            throw new ArgumentException($"The value '{this}' cannot be converted to '{target}'.", nameof(unit));
        }

        /// <summary>
        /// Converts the value into a CSSMathSum with the given substituted into it.
        /// </summary>
        [DomName("toSum")]
        public CssMathSum ToSum(params String[] units)
        {
            // A null units array is treated the same as no units at all.
            var targets = (units ?? []).Select(ValidateUnit).ToArray();
            var sum = ToSumValue();

            if (sum is null)
            {
                throw new ArgumentException($"The value '{this}' cannot be converted to a sum.");
            }

            var remaining = new List<KeyValuePair<String, Double>>();

            foreach (var item in sum)
            {
                var source = item.GetSingleUnit();

                if (source is null)
                {
                    throw new ArgumentException($"The value '{this}' contains a product of units.");
                }

                remaining.Add(new KeyValuePair<String, Double>(source, item.Value));
            }

            if (targets.Length == 0)
            {
                // With no target units, each term is kept as it is and the terms are ordered by
                // ordinal unit name, so the output order is deterministic.
                return new CssMathSum([.. remaining.OrderBy(m => m.Key, StringComparer.Ordinal).Select(m => new CssUnitValue(m.Value, m.Key))]);
            }

            var values = new List<CssNumericValue>();

            foreach (var target in targets)
            {
                var converted = 0d;

                // The loop walks backwards so that RemoveAt does not shift entries it has not
                // visited yet. Each term is consumed by the first target unit it converts to, so
                // later targets cannot count it twice.
                for (var i = remaining.Count - 1; i >= 0; i--)
                {
                    if (CssUnits.TryConvert(remaining[i].Value, remaining[i].Key, target, out var value))
                    {
                        converted += value;
                        remaining.RemoveAt(i);
                    }
                }

                // A target that received no matching terms is still emitted, with the value 0.
                values.Add(new CssUnitValue(converted, target));
            }

            // Any term left over could not convert to any of the requested units, and this throws
            // rather than dropping it silently.
            if (remaining.Count > 0)
            {
                throw new ArgumentException($"The value '{this}' cannot be expressed in the given units.", nameof(units));
            }

            return new CssMathSum([.. values]);
        }

        /// <summary>
        /// Gets the component values of the object as a map.
        /// </summary>
        [DomName("type")]
        public CssNumericType Type()
        {
            return _type;
        }

        /// <summary>
        /// Parses the given CSS syntax into a CSSNumericValue.
        /// </summary>
        [DomName("parse")]
        public static CssNumericValue Parse(String cssText)
        {
            if (cssText == null)
            {
                throw new ArgumentNullException(nameof(cssText));
            }

            var source = new StringSource(cssText);
            source.SkipSpacesAndComments();
            // The parsers are tried in order: a calc() expression, then math functions, then a
            // single atom. The first one that returns a non-null result wins.
            var value = CalcParser.ParseCalc(source) as ICssValue ?? CalcParser.ParseMath(source) as ICssValue ?? CalcParser.ParseAtomicExpression(source);
            source.SkipSpacesAndComments();

            // After the trailing spaces and comments are skipped, the whole input must have been
            // consumed. Trailing text makes this a syntax error.
            if (value is not null && source.IsDone)
            {
                var reified = CssStyleValueReifier.ReifyNumeric(value);

                if (reified is not null)
                {
                    return reified;
                }
            }

            throw new DomException(DomError.Syntax);
        }

        /// <summary>
        /// Gets a string representation of the current object.
        /// </summary>
        public override String ToString()
        {
            var sb = new StringBuilder();
            Serialize(sb, false, false);
            return sb.ToString();
        }

        internal CssNumericType NumericType => _type;

        internal static CssNumericValue Negate(CssNumericValue value)
        {
            return value switch
            {
                CssMathNegate negate => negate.Value,
                CssUnitValue unitValue => new CssUnitValue(-unitValue.Value, unitValue.Unit),
                _ => new CssMathNegate(value)
            };
        }

        internal static CssNumericValue Invert(CssNumericValue value)
        {
            return value switch
            {
                CssMathInvert invert => invert.Value,
                CssUnitValue unitValue when unitValue.Unit == "number" => new CssUnitValue(1d / unitValue.Value, "number"),
                _ => new CssMathInvert(value)
            };
        }

        internal static CssNumericValue[] Check(CssNumericValue[] values)
        {
            if (values == null)
            {
                throw new ArgumentNullException(nameof(values));
            }

            foreach (var value in values)
            {
                // A single null entry anywhere in the array rejects the whole call, and it reports
                // the same parameter name as a null array would.
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(values));
                }
            }

            return values;
        }

        internal static String ValidateUnit(String unit)
        {
            var normalized = CssUnits.Normalize(unit);

            // The unit is normalized before the check, so whatever CssUnits.Normalize maps to a
            // known unit is accepted, and anything else is a syntax error.
            if (!CssUnits.IsKnown(normalized))
            {
                throw new DomException(DomError.Syntax);
            }

            return normalized;
        }

        private List<CssNumericValue> Flatten<T>(CssNumericValue[] values, Func<T, IEnumerable<CssNumericValue>> getValues)
            where T : CssNumericValue
        {
            // Only this value is flattened, one level deep; the arguments are added as they are.
            var list = this is T typed ? new List<CssNumericValue>(getValues(typed)) : new List<CssNumericValue> { this };
            list.AddRange(Check(values));
            return list;
        }

        private static Boolean TryGetCommonUnit(IEnumerable<CssNumericValue> values, out String unit)
        {
            unit = String.Empty;

            foreach (var value in values)
            {
                // The empty string stands for "no unit seen yet". The first unit value sets the
                // unit, and every later value must match it exactly.
                if (value is CssUnitValue unitValue && (unit.Length == 0 || unitValue.Unit == unit))
                {
                    unit = unitValue.Unit;
                }
                else
                {
                    return false;
                }
            }

            // An empty input yields false, so Add and Min/Max keep a symbolic result instead of
            // trying to fold nothing.
            return unit.Length > 0;
        }
    }
}
