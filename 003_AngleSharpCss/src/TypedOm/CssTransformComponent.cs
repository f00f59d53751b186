/*
 * Base for transform components: holds the two-dimensional flag and supplies helpers shared by
 * subclasses. Require validates a constructor or setter argument against a numeric-type predicate.
 * Join formats arguments for ToString. CreateMatrix flattens a [row, column] array, Identity gives
 * a fresh one to edit, and Multiply combines two TransformMatrix values.
 */
using System;
using System.Linq;
using AngleSharp.Attributes;
using AngleSharp.Css.Values;

namespace AngleSharp.Css.TypedOm
{
    /// <summary>
    /// Represents a single element of a computed transform.
    /// </summary>
    [DomName("CSSTransformComponent")]
    public abstract class CssTransformComponent
    {
        internal CssTransformComponent(bool is2D)
        {
            Is2D = is2D;
        }

        [DomName("is2D")]
        public virtual Boolean Is2D { get; set; }

        [DomName("toMatrix")]
        public abstract TransformMatrix ToMatrix();

        /// <inheritdoc />
        public abstract override String ToString();

        internal static CssNumericValue Require(
            CssNumericValue value,
            string name,
            Func<CssNumericType, Boolean> matches,
            string expected)
        {
            // Null throws ArgumentNullException and a wrong type throws ArgumentException, both
            // caught as ArgumentException by the reifier when it builds components.
            if (value is null)
            {
                throw new ArgumentNullException(name);
            }

            if (!matches(value.NumericType))
            {
                throw new ArgumentException($"The value has to be {expected}.", name);
            }

            return value;
        }

        internal static Boolean IsLengthPercentage(CssNumericType type)
        {
            return type.MatchesLengthPercentage();
        }

        internal static Boolean IsLength(CssNumericType type)
        {
            return type.Matches(CssNumericBaseType.Length);
        }

        internal static Boolean IsAngle(CssNumericType type)
        {
            return type.Matches(CssNumericBaseType.Angle);
        }

        internal static Boolean IsNumber(CssNumericType type)
        {
            return type.IsNumber;
        }

        internal static String Join(params CssNumericValue[] values)
        {
            return String.Join(", ", values);
        }

        internal static TransformMatrix CreateMatrix(Double[,] m)
        {
            var matrix = new Double[16];

            for (var row = 0; row < 4; row++)
            {
                for (var column = 0; column < 4; column++)
                {
                    // The flat index row * 4 + column takes m[column, row], so the flat array
                    // lists m column by column. An entry set at m[0, 3] lands at index 12.
                    matrix[row * 4 + column] = m[column, row];
                }
            }

            return new TransformMatrix(matrix);
        }

        internal static Double[,] Identity()
        {
            // A new array is returned on every call, so callers may edit it freely.
            Double[,] matrix =
            {
                { 1.0, 0.0, 0.0, 0.0 },
                { 0.0, 1.0, 0.0, 0.0 },
                { 0.0, 0.0, 1.0, 0.0 },
                { 0.0, 0.0, 0.0, 1.0 },
            };

            return matrix;
        }

        internal static TransformMatrix Multiply(TransformMatrix a, TransformMatrix b)
        {
            var product = new Double[4, 4];

            for (var row = 0; row < 4; row++)
            {
                for (var column = 0; column < 4; column++)
                {
                    var value = 0.0;

                    for (var index = 0; index < 4; index++)
                    {
                        // Entries are read through the TransformMatrix indexer as a[row, index],
                        // and the 4×4 product is flattened again through CreateMatrix.
                        value += a[row, index] * b[index, column];
                    }

                    product[row, column] = value;
                }
            }

            return CreateMatrix(product);
        }
    }
}
