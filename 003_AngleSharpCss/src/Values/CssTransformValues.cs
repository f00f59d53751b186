namespace AngleSharp.Css.Values;

using System;
using System.Linq;

/// <summary>
/// A transform function with its arguments, serialized as written.
/// </summary>
/// <param name="name">The name of the function.</param>
/// <param name="arguments">The arguments that were given.</param>
public abstract class CssTransformFunctionValue(String name, params ICssValue?[] arguments) : ICssTransformFunctionValue
{
    /// <summary>
    /// Gets the name of the function.
    /// </summary>
    public String Name => name;

    /// <inheritdoc />
    public String CssText => $"{name}({String.Join(", ", arguments.Where(m => m is not null).Select(m => m!.CssText))})";
}

/// <summary>
/// translate(), translateX/Y/Z() and translate3d().
/// </summary>
public sealed class CssTranslateValue(ICssValue? x, ICssValue? y, ICssValue? z, String name = "translate3d") : CssTransformFunctionValue(name, x, y, z)
{
    /// <summary>
    /// Gets the horizontal shift.
    /// </summary>
    public ICssValue? ShiftX => x;

    /// <summary>
    /// Gets the vertical shift.
    /// </summary>
    public ICssValue? ShiftY => y;

    /// <summary>
    /// Gets the shift along z.
    /// </summary>
    public ICssValue? ShiftZ => z;
}

/// <summary>
/// rotate(), rotateX/Y/Z() and rotate3d().
/// </summary>
public sealed class CssRotateValue(String name, ICssValue? x, ICssValue? y, ICssValue? z, ICssValue angle) : CssTransformFunctionValue(name, x, y, z, angle)
{
    /// <summary>
    /// Gets the angle.
    /// </summary>
    public ICssValue Angle => angle;

    /// <summary>
    /// Gets the x of the axis.
    /// </summary>
    public ICssValue? X => x;

    /// <summary>
    /// Gets the y of the axis.
    /// </summary>
    public ICssValue? Y => y;

    /// <summary>
    /// Gets the z of the axis.
    /// </summary>
    public ICssValue? Z => z;
}

/// <summary>
/// scale(), scaleX/Y/Z() and scale3d().
/// </summary>
public sealed class CssScaleValue(String name, ICssValue? x, ICssValue? y, ICssValue? z) : CssTransformFunctionValue(name, x, y, z)
{
    /// <summary>
    /// Gets the horizontal factor.
    /// </summary>
    public ICssValue? ScaleX => x;

    /// <summary>
    /// Gets the vertical factor.
    /// </summary>
    public ICssValue? ScaleY => y;

    /// <summary>
    /// Gets the factor along z.
    /// </summary>
    public ICssValue? ScaleZ => z;
}

/// <summary>
/// skew(), skewX() and skewY().
/// </summary>
public sealed class CssSkewValue(String name, ICssValue? alpha, ICssValue? beta) : CssTransformFunctionValue(name, alpha, beta)
{
    /// <summary>
    /// Gets the angle along x.
    /// </summary>
    public ICssValue? Alpha => alpha;

    /// <summary>
    /// Gets the angle along y.
    /// </summary>
    public ICssValue? Beta => beta;
}

/// <summary>
/// perspective().
/// </summary>
public sealed class CssPerspectiveValue(ICssValue distance) : CssTransformFunctionValue("perspective", distance)
{
    /// <summary>
    /// Gets the distance.
    /// </summary>
    public ICssValue Distance => distance;
}

/// <summary>
/// matrix() with 6 and matrix3d() with 16 numbers.
/// </summary>
public sealed class CssMatrixValue(ICssValue[] arguments) : CssTransformFunctionValue(arguments.Length == 6 ? "matrix" : "matrix3d", arguments)
{
    /// <summary>
    /// Gets the numbers.
    /// </summary>
    public ICssValue[] Arguments { get; } = arguments;

    /// <summary>
    /// Computes the 4×4 matrix of the numbers.
    /// </summary>
    /// <param name="renderDimensions">The box; the numbers of a matrix need none.</param>
    public TransformMatrix ComputeMatrix(IRenderDimensions? renderDimensions)
    {
        var n = Arguments.Select(m => m is ICssMetricValue metric ? metric.Value : Double.NaN).ToArray();
        // matrix(a, b, c, d, e, f) is matrix3d(a, b, 0, 0, c, d, 0, 0, 0, 0, 1, 0, e, f, 0, 1).
        return new TransformMatrix(n.Length == 6 ? [n[0], n[1], 0, 0, n[2], n[3], 0, 0, 0, 0, 1, 0, n[4], n[5], 0, 1] : n);
    }
}

/// <summary>
/// A 4×4 transform matrix.
/// </summary>
public sealed class TransformMatrix
{
    private readonly Double[] _values;

    /// <summary>
    /// Creates a matrix of 16 numbers in column-major order, as matrix3d() lists them.
    /// </summary>
    /// <param name="values">The numbers.</param>
    public TransformMatrix(Double[] values)
    {
        if (values is not { Length: 16 })
        {
            throw new ArgumentException("A transform matrix has 16 numbers.", nameof(values));
        }

        _values = values;
    }

    /// <summary>
    /// Gets the number in the given row and column.
    /// </summary>
    public Double this[Int32 row, Int32 col] => _values[col * 4 + row];
}
