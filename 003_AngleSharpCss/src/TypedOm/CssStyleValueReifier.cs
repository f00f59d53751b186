/*
 * Converts the parser's value tree into typed-model values. ReifyAll splits list values, and for a
 * registered property with a space-separated syntax also tuples, then passes each item to Reify.
 * Reify tests the value's kind in a fixed order: unparsed text, keyword, position, image,
 * transform, numeric, identifier keyword, and finally an unsupported wrapper holding the property
 * and text. Numeric conversion recurses through calc trees, flattening addition chains into sums
 * and multiplication chains into products. Any piece that cannot be expressed makes that branch
 * yield null, and ArgumentExceptions from typed constructors are turned into null, so callers fall
 * back to later cases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AngleSharp.Css.Dom;
using AngleSharp.Css.Values;
using AngleSharp.Text;

namespace AngleSharp.Css.TypedOm
{
    /// <summary>
    /// Maps the parser's tree values onto the native typed model.
    /// </summary>
    internal static class CssStyleValueReifier
    {
        /// <summary>
        /// Converts a tree value into its typed values. List values yield one
        /// typed value per item.
        /// </summary>
        public static IReadOnlyList<CssStyleValue> ReifyAll(string property, ICssValue value)
        {
            // A missing value yields an empty list rather than a single entry, so callers can test
            // Count.
            if (value == null)
            {
                return Array.Empty<CssStyleValue>();
            }

            if (value is CssListValue<ICssValue> list)
            {
                // Each item is reified on its own with the same property name, so a list of three
                // values yields three typed values.
                return list.Items.Select(item => Reify(property, item)).ToArray();
            }

            return new[] { Reify(property, value) };
        }

        /// <summary>
        /// Without a registration, or with no value, this behaves exactly like the two-argument
        /// overload.
        /// </summary>
        public static IReadOnlyList<CssStyleValue> ReifyAll(
            string property,
            ICssValue value,
            CssPropertyRegistration registration)
        {
            if (registration is null || value is null)
            {
                return ReifyAll(property, value);
            }

            // MatchDeclared may give null, in which case the value as parsed is kept.
            value = registration.MatchDeclared(value) ?? value;

            // Only a space separator splits a tuple here. Other tuples fall through to ReifyAll,
            // which splits only CssListValue, so they stay one value.
            if (value is CssTupleValue tuple && registration.Syntax.ListSeparator == " ")
            {
                return tuple.Items.Select(item => Reify(property, item)).ToArray();
            }

            return ReifyAll(property, value);
        }

        /// <summary>
        /// Converts a tree value on a declared property.
        /// </summary>
        public static CssStyleValue Reify(string property, ICssValue value)
        {
            // For custom properties, invalid values also become unparsed text. On other properties
            // an invalid value goes on to the later checks.
            if (TypedOmProperties.IsCustom(property))
            {
                // Accessed custom properties always surface as unparsed text.
                if (value is CssAnyValue or CssReferenceValue or CssInvalidValue)
                {
                    return CssUnparsedValue.FromText(value.CssText);
                }
            }

            // References and raw token values carry no semantic type.
            if (value is CssReferenceValue or CssAnyValue)
            {
                return CssUnparsedValue.FromText(value.CssText);
            }

            // Special values surface as keywords carrying their own text.
            if (value is ICssSpecialValue special)
            {
                return new CssKeywordValue(special.CssText);
            }

            if (value is CssPoint2D point)
            {
                // A point becomes a position only when both coordinates reify to length-percentage
                // numerics. Anything else is reported as unsupported.
                return ReifyPosition(point) ?? Unsupported(property, value);
            }

            if (value is ICssImageValue)
            {
                return new CssImageValue(value.CssText);
            }

            if (value is ICssTransformFunctionValue transform)
            {
                // A single transform function is wrapped as a one-component transform.
                return ReifyTransform(new[] { transform }) ?? Unsupported(property, value);
            }

            // The Count check matters because All is true on an empty tuple. An empty list would
            // reach the CssTransformValue constructor, which throws outside ReifyTransform's try
            // block.
            if (value is CssTupleValue functions && functions.Count > 0
                && functions.Items.All(m => m is ICssTransformFunctionValue))
            {
                return ReifyTransform(functions.Items) ?? Unsupported(property, value);
            }

            // Numerics are tried only after the structural kinds. Null here means the value is not
            // numeric or cannot be expressed.
            var numeric = ReifyNumeric(value);

            if (numeric is not null)
            {
                return numeric;
            }

            // A primitive whose text reads as an identifier, such as auto, becomes a keyword.
            if (value is ICssPrimitiveValue && IsIdentifier(value.CssText))
            {
                return new CssKeywordValue(value.CssText);
            }

            return Unsupported(property, value);
        }

        private static CssStyleValue Unsupported(string property, ICssValue value)
        {
            return new CssUnsupportedValue(property, value.CssText);
        }

        /// <summary>
        /// Accepts an optional leading hyphen, then a name-start character or a second hyphen, then
        /// name characters only. So "-" alone fails, while "--a" passes through the double-hyphen
        /// branch.
        /// </summary>
        private static bool IsIdentifier(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            var start = text[0] == '-' ? 1 : 0;

            if (start == text.Length || !text[start].IsNameStart() && (start != 1 || text[1] != '-'))
            {
                return false;
            }

            for (var index = start + 1; index < text.Length; index++)
            {
                if (!text[index].IsName())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the numeric value, or null when the value has an unknown
        /// unit or is a function the model cannot express.
        /// </summary>
        public static CssNumericValue ReifyNumeric(ICssValue value)
        {
            // ArgumentException from any constructor built while converting, including nested calc
            // pieces, turns the whole result into null instead of propagating.
            try
            {
                return ReifyNumericCore(value);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        private static CssNumericValue ReifyNumericCore(ICssValue value)
        {
            switch (value)
            {
                case CssLengthValue length:
                    // A NaN length cannot be expressed, so no typed value is produced.
                    if (double.IsNaN(length.Value))
                    {
                        return null;
                    }

                    // A unitless number maps onto a plain number, a unitless 0 taken as a length
                    // onto 0px.
                    var unit = length.Type == CssLengthType.Zero ? "px" : length.UnitString;
                    return ReifyUnit(length.Value, unit);

                case ICssMetricValue metric:
                    return double.IsNaN(metric.Value) ? null : ReifyUnit(metric.Value, metric.UnitString);

                case CssCalcValue calc:
                    var calculation = ReifyExpression(calc.Expression);
                    // A calc whose content reduces to a plain unit value, e.g. calc(10px), becomes
                    // a one-item CssMathSum so the calculation stays visible. Results that are
                    // already math values pass through unchanged.
                    return calculation is null or CssMathValue ? calculation : new CssMathSum(new[] { calculation });

                case Values.CssMathValue math:
                    return ReifyMathFunction(math);

                default:
                    return null;
            }
        }

        private static CssUnitValue ReifyUnit(double value, string unitString)
        {
            // An empty unit string means a plain number. An unknown unit yields null, and that
            // null fails every enclosing expression.
            var unitName = unitString.Length == 0 ? "number" : CssUnits.Normalize(unitString);

            return CssUnits.IsKnown(unitName) ? new CssUnitValue(value, unitName) : null;
        }

        private static CssNumericValue ReifyExpression(ICssValue value)
        {
            switch (value)
            {
                // Chains flatten into one sum: a + b - c becomes sum [a, b, negate(c)].
                case CssCalcAddExpression or CssCalcSubExpression:
                    var sum = new List<CssNumericValue>();
                    return CollectSum(value, sum) ? new CssMathSum(sum.ToArray()) : null;

                // Likewise a * b / c becomes product [a, b, invert(c)].
                case CssCalcMulExpression or CssCalcDivExpression:
                    var product = new List<CssNumericValue>();
                    return CollectProduct(value, product) ? new CssMathProduct(product.ToArray()) : null;

                // Brackets add no node; their content is reified directly.
                case CssCalcBracketExpression bracket:
                    return ReifyExpression(bracket.Value);

                default:
                    // Leaves go back through ReifyNumericCore, so nested calc, min, max and clamp
                    // work inside expressions.
                    return ReifyNumericCore(value);
            }
        }

        /// <summary>
        /// Only the left operand is walked, so a left-leaning chain flattens into one list, while a
        /// compound right operand becomes its own nested node.
        /// </summary>
        private static bool CollectSum(ICssValue value, List<CssNumericValue> items)
        {
            if (value is CssCalcAddExpression add)
            {
                return CollectSum(add.Left, items) && Add(items, ReifyExpression(add.Right));
            }

            if (value is CssCalcSubExpression sub)
            {
                // A subtracted term is wrapped in a negation; if it cannot be reified, Add
                // receives null and the whole sum fails.
                var subtrahend = ReifyExpression(sub.Right);
                return CollectSum(sub.Left, items) && Add(items, subtrahend is null ? null : new CssMathNegate(subtrahend));
            }

            return Add(items, ReifyExpression(value));
        }

        private static bool CollectProduct(ICssValue value, List<CssNumericValue> items)
        {
            if (value is CssCalcMulExpression mul)
            {
                return CollectProduct(mul.Left, items) && Add(items, ReifyExpression(mul.Right));
            }

            if (value is CssCalcDivExpression div)
            {
                var divisor = ReifyExpression(div.Right);
                // A divisor is wrapped in an inversion, so division becomes multiplication by the
                // inverted value.
                return CollectProduct(div.Left, items) && Add(items, divisor is null ? null : new CssMathInvert(divisor));
            }

            return Add(items, ReifyExpression(value));
        }

        /// <summary>
        /// Null signals failure. Callers chain Add with &amp;&amp;, so the first unexpressible
        /// piece stops collection and the caller returns null.
        /// </summary>
        private static bool Add(List<CssNumericValue> items, CssNumericValue item)
        {
            if (item is null)
            {
                return false;
            }

            items.Add(item);
            return true;
        }

        private static CssNumericValue ReifyMathFunction(Values.CssMathValue math)
        {
            // Every argument must reify, or the whole function is dropped.
            var arguments = new CssNumericValue[math.Arguments.Length];

            for (var index = 0; index < arguments.Length; index++)
            {
                var argument = ReifyExpression(math.Arguments[index]);

                if (argument is null)
                {
                    return null;
                }

                arguments[index] = argument;
            }

            if (math.Name.Isi(FunctionNames.Min))
            {
                return new CssMathMin(arguments);
            }

            if (math.Name.Isi(FunctionNames.Max))
            {
                return new CssMathMax(arguments);
            }

            // clamp needs exactly three arguments. min and max accept any count, and any other
            // name yields null.
            if (math.Name.Isi(FunctionNames.Clamp) && arguments.Length == 3)
            {
                return new CssMathClamp(arguments[0], arguments[1], arguments[2]);
            }

            return null;
        }

        private static CssPositionValue ReifyPosition(CssPoint2D point)
        {
            var x = ReifyNumeric(point.X);
            var y = ReifyNumeric(point.Y);

            return x is not null && y is not null
                && x.NumericType.MatchesLengthPercentage()
                && y.NumericType.MatchesLengthPercentage()
                ? new CssPositionValue(x, y)
                : null;
        }

        /// <summary>
        /// All or nothing: one unsupported function, or a component constructor rejecting an
        /// argument type, makes the whole transform null.
        /// </summary>
        private static CssTransformValue ReifyTransform(IEnumerable<ICssValue> functions)
        {
            var transform = new List<CssTransformComponent>();

            try
            {
                foreach (var function in functions)
                {
                    var component = ReifyTransformFunction(function);

                    if (component is null)
                    {
                        return null;
                    }

                    transform.Add(component);
                }
            }
            catch (ArgumentException)
            {
                return null;
            }

            return new CssTransformValue(transform);
        }

        private static CssTransformComponent ReifyTransformFunction(ICssValue function)
        {
            switch (function)
            {
                case CssTranslateValue translate:
                    // Missing x and y offsets default to 0px. A missing z leaves shiftZ null,
                    // which CssTranslate takes as two-dimensional. A z that is present but
                    // unconvertible fails the component.
                    var shiftX = ReifyOptional(translate.ShiftX, Px(0d));
                    var shiftY = ReifyOptional(translate.ShiftY, Px(0d));
                    var shiftZ = translate.ShiftZ is null ? null : ReifyNumeric(translate.ShiftZ);
                    return shiftX is null || shiftY is null || (translate.ShiftZ is not null && shiftZ is null)
                        ? null
                        : new CssTranslate(shiftX, shiftY, shiftZ);

                case CssRotateValue rotate:
                    var angle = ReifyNumeric(rotate.Angle);

                    if (angle is null)
                    {
                        return null;
                    }

                    // With no axis at all the rotation stays two-dimensional, using only the
                    // angle.
                    if (rotate.X is null && rotate.Y is null && rotate.Z is null)
                    {
                        return new CssRotate(angle);
                    }

                    // Once any axis is given, the missing axis parts default to 0.
                    var rotateX = ReifyOptional(rotate.X, 0.0);
                    var rotateY = ReifyOptional(rotate.Y, 0.0);
                    var rotateZ = ReifyOptional(rotate.Z, 0.0);

                    return rotateX is not null && rotateY is not null && rotateZ is not null
                        ? new CssRotate(rotateX, rotateY, rotateZ, angle)
                        : null;

                case CssScaleValue scale:
                    // Missing scale factors default to 1. z follows the same present-but-failing
                    // rule as translate.
                    var scaleX = ReifyOptional(scale.ScaleX, 1.0);
                    var scaleY = ReifyOptional(scale.ScaleY, 1.0);
                    var scaleZ = scale.ScaleZ is null ? null : ReifyNumeric(scale.ScaleZ);
                    return scaleX is null || scaleY is null || (scale.ScaleZ is not null && scaleZ is null)
                        ? null
                        : new CssScale(scaleX, scaleY, scaleZ);

                case CssSkewValue skew:
                    var name = skew.Name;

                    // The skewX form reads only Alpha and the skewY form only Beta. Plain skew
                    // defaults each missing angle to 0deg.
                    if (name.Is(FunctionNames.SkewX))
                    {
                        var alpha = ReifyNumeric(skew.Alpha);
                        return alpha is null ? null : new CssSkewX(alpha);
                    }

                    if (name.Is(FunctionNames.SkewY))
                    {
                        var beta = ReifyNumeric(skew.Beta);
                        return beta is null ? null : new CssSkewY(beta);
                    }

                    var skewAlpha = ReifyOptional(skew.Alpha, Deg(0d));
                    var skewBeta = ReifyOptional(skew.Beta, Deg(0d));
                    return skewAlpha is not null && skewBeta is not null ? new CssSkew(skewAlpha, skewBeta) : null;

                case CssPerspectiveValue perspective:
                    var length = ReifyNumeric(perspective.Distance);
                    return length is null ? null : new CssPerspective(length);

                case CssMatrixValue matrix:
                    // The matrix is computed directly. The flag passed is whether the function had
                    // six arguments, as in the 2D matrix() form.
                    return new CssMatrixComponent(matrix.ComputeMatrix(null), matrix.Arguments.Length == 6);

                default:
                    return null;
            }
        }

        /// <summary>
        /// An absent value takes the fallback, while a present value that cannot be reified gives
        /// null, so callers can tell failure from absence.
        /// </summary>
        private static CssNumericValue ReifyOptional(ICssValue value, CssNumericValue fallback)
        {
            return value is null ? fallback : ReifyNumeric(value);
        }

        private static CssNumericValue Px(double value)
        {
            return new CssUnitValue(value, "px");
        }

        private static CssNumericValue Deg(double value)
        {
            return new CssUnitValue(value, "deg");
        }
    }
}
