/*
 * Wraps a transform matrix as a matrix() or matrix3d() component. A 2D component serializes six
 * values and a 3D one all sixteen. In 2D mode ToMatrix returns a new matrix holding only the six
 * affine entries, placed in an identity matrix. Otherwise it returns the stored matrix itself.
 */
using AngleSharp.Attributes;
using AngleSharp.Css.Values;
using System;
using System.Linq;

namespace AngleSharp.Css.TypedOm
{
    /// <summary>
    /// Defines matrix(), matrix3d() CSS <transform-function>.
    /// </summary>
    [DomName("CSSMatrixComponent")]
    public sealed class CssMatrixComponent : CssTransformComponent
    {
        /// <summary>
        /// The constructor and the setter both reject null, so this field is never null.
        /// </summary>
        TransformMatrix _matrix;

        [DomConstructor]
        public CssMatrixComponent(TransformMatrix matrix, Boolean is2D = false) 
            : base(is2D) => _matrix = matrix ?? throw new ArgumentNullException(nameof(matrix));

        [DomName("matrix")]
        public TransformMatrix Matrix 
        {
            get => _matrix;
            set => _matrix = value ?? throw new ArgumentNullException(nameof(value));
        }

        public override TransformMatrix ToMatrix()
        {
            if (!Is2D)
            {
                return _matrix;
            }
            else
            {
                // Only the 2x2 linear part and the x/y translation in column 3 are copied. Every z
                // and perspective entry stays at its identity value.
                var m = CssTransformComponent.Identity();
                m[0, 0] = _matrix[0, 0];
                m[0, 1] = _matrix[0, 1];
                m[1, 0] = _matrix[1, 0];
                m[1, 1] = _matrix[1, 1];
                m[0, 3] = _matrix[0, 3];
                m[1, 3] = _matrix[1, 3];
                return CssTransformComponent.CreateMatrix(m);
            }
        }

        public override String ToString()
        {
            if (Is2D)
            {
                // The order follows matrix(a, b, c, d, e, f): a = [0,0], b = [1,0], c = [0,1], d =
                // [1,1], and e and f are the translations in column 3.
                var raw = new[] { _matrix[0, 0], _matrix[1, 0], _matrix[0, 1], _matrix[1, 1], _matrix[0, 3], _matrix[1, 3] };
                return $"matrix({String.Join(", ", raw.Select(m => FormatValue.CssStringify(m)))})";
            }
            else
            {
                var raw = new Double[16];

                for (var c = 0; c < 4; c++)
                {
                    for (var r = 0; r < 4; r++)
                    {
                        // Entries are written column by column, so raw[4] is row 0 of column 1 and
                        // raw[12] to raw[14] hold the translation column.
                        raw[(c * 4) + r] = _matrix[r, c];
                    }
                }

                return $"matrix3d({String.Join(", ", raw.Select(m => FormatValue.CssStringify(m)))})";
            }
        }
    }
}
