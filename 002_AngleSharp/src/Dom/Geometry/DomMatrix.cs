namespace AngleSharp.Dom.Geometry;

using AngleSharp.Attributes;
using System;

/// <summary>
/// A 4x4 transformation matrix that the *Self methods change in place. Each of them returns
/// the matrix itself. Transformations are post-multiplied (this · T), so T applies to a point
/// before the transformations already in the matrix.
/// </summary>
[DomName("DOMMatrix")]
[DomName("SVGMatrix")]
[DomName("WebKitCSSMatrix")]
public sealed class DomMatrix : DomMatrixReadOnly
{
    /// <summary>
    /// Creates the identity matrix, which counts as 2D.
    /// </summary>
    [DomConstructor]
    public DomMatrix()
    {
    }

    internal DomMatrix(DomMatrixReadOnly other)
        : base(other.ToFloat64Array(), other.Is2D)
    {
    }

    internal DomMatrix(Double[] values, Boolean is2D)
        : base(values, is2D)
    {
    }

    /// <summary>
    /// Creates a matrix from the dictionary after checking it; null gives the identity.
    /// </summary>
    /// <param name="other">The dictionary, if any.</param>
    /// <returns>The new matrix.</returns>
    /// <exception cref="ArgumentException">An alias pair differs, or is2D is true while a 3D
    /// member is set.</exception>
    [DomName("fromMatrix")]
    public static new DomMatrix FromMatrix(DomMatrixInit? other) =>
        new(FromInit(other, out var is2D), is2D);

    /// <summary>
    /// Creates a matrix from 6 values (a..f, 2D) or 16 values (m11, m12, …, m44, 3D).
    /// </summary>
    /// <param name="array">The values.</param>
    /// <returns>The new matrix.</returns>
    /// <exception cref="ArgumentException">The array has neither 6 nor 16 values.</exception>
    [DomName("fromFloat32Array")]
    public static new DomMatrix FromFloat32Array(Single[]? array) =>
        new(FromArray(array is null ? null : Array.ConvertAll(array, value => (Double)value), out var is2D), is2D);

    /// <summary>
    /// Creates a matrix from 6 values (a..f, 2D) or 16 values (m11, m12, …, m44, 3D).
    /// </summary>
    /// <param name="array">The values.</param>
    /// <returns>The new matrix.</returns>
    /// <exception cref="ArgumentException">The array has neither 6 nor 16 values.</exception>
    [DomName("fromFloat64Array")]
    public static new DomMatrix FromFloat64Array(Double[]? array) =>
        new(FromArray(array, out var is2D), is2D);

    /// <summary>
    /// Sets this matrix to this · other; a 3D other makes it 3D.
    /// </summary>
    /// <param name="other">The other matrix as a dictionary; null is the identity.</param>
    /// <returns>This matrix.</returns>
    [DomName("multiplySelf")]
    public DomMatrix MultiplySelf(DomMatrixInit? other)
    {
        var values = FromInit(other, out var is2D);
        return Assign(Multiply(_values, values), _is2D && is2D);
    }

    /// <summary>
    /// Sets this matrix to other · this; a 3D other makes it 3D.
    /// </summary>
    /// <param name="other">The other matrix as a dictionary; null is the identity.</param>
    /// <returns>This matrix.</returns>
    [DomName("preMultiplySelf")]
    public DomMatrix PreMultiplySelf(DomMatrixInit? other)
    {
        var values = FromInit(other, out var is2D);
        return Assign(Multiply(values, _values), _is2D && is2D);
    }

    /// <summary>
    /// Post-multiplies a translation; a non-zero tz makes it 3D.
    /// </summary>
    /// <param name="tx">The x offset.</param>
    /// <param name="ty">The y offset.</param>
    /// <param name="tz">The z offset.</param>
    /// <returns>This matrix.</returns>
    [DomName("translateSelf")]
    public DomMatrix TranslateSelf(Double tx, Double ty, Double tz) =>
        Assign(Multiply(_values, Translation(tx, ty, tz)), _is2D && tz == 0.0);

    /// <summary>
    /// Post-multiplies a scaling around an origin; a missing scaleY is scaleX. A scaleZ other
    /// than 1 or an originZ other than 0 makes it 3D.
    /// </summary>
    /// <param name="scaleX">The x factor.</param>
    /// <param name="scaleY">The y factor, or null for scaleX.</param>
    /// <param name="scaleZ">The z factor.</param>
    /// <param name="originX">The x of the origin.</param>
    /// <param name="originY">The y of the origin.</param>
    /// <param name="originZ">The z of the origin.</param>
    /// <returns>This matrix.</returns>
    [DomName("scaleSelf")]
    public DomMatrix ScaleSelf(Double scaleX, Double? scaleY, Double scaleZ, Double originX, Double originY, Double originZ)
    {
        var values = Multiply(Multiply(Multiply(_values, Translation(originX, originY, originZ)),
            Scaling(scaleX, scaleY ?? scaleX, scaleZ)), Translation(-originX, -originY, -originZ));
        return Assign(values, _is2D && scaleZ == 1.0 && originZ == 0.0);
    }

    /// <summary>
    /// Post-multiplies a uniform scaling in all three axes around an origin; a scale other
    /// than 1 or an originZ other than 0 makes it 3D.
    /// </summary>
    /// <param name="scale">The factor.</param>
    /// <param name="originX">The x of the origin.</param>
    /// <param name="originY">The y of the origin.</param>
    /// <param name="originZ">The z of the origin.</param>
    /// <returns>This matrix.</returns>
    [DomName("scale3dSelf")]
    public DomMatrix Scale3dSelf(Double scale, Double originX, Double originY, Double originZ)
    {
        var values = Multiply(Multiply(Multiply(_values, Translation(originX, originY, originZ)),
            Scaling(scale, scale, scale)), Translation(-originX, -originY, -originZ));
        return Assign(values, _is2D && scale == 1.0 && originZ == 0.0);
    }

    /// <summary>
    /// Post-multiplies rotations in degrees: around z, then y, then x. With one angle only, it
    /// is the z angle. A non-zero x or y angle makes it 3D.
    /// </summary>
    /// <param name="rotX">The x angle, or the z angle if the others are null.</param>
    /// <param name="rotY">The y angle, if any.</param>
    /// <param name="rotZ">The z angle, if any.</param>
    /// <returns>This matrix.</returns>
    [DomName("rotateSelf")]
    public DomMatrix RotateSelf(Double rotX, Double? rotY, Double? rotZ)
    {
        if (!rotY.HasValue && !rotZ.HasValue)
        {
            (rotX, rotY, rotZ) = (0.0, 0.0, rotX);
        }

        var y = rotY ?? 0.0;
        var z = rotZ ?? 0.0;
        var values = Multiply(Multiply(Multiply(_values, Rotation(0.0, 0.0, 1.0, z)), Rotation(0.0, 1.0, 0.0, y)), Rotation(1.0, 0.0, 0.0, rotX));
        return Assign(values, _is2D && rotX == 0.0 && y == 0.0);
    }

    /// <summary>
    /// Post-multiplies a 2D rotation by the angle of the vector (x, y); (0, 0) rotates by 0.
    /// </summary>
    /// <param name="x">The x of the vector.</param>
    /// <param name="y">The y of the vector.</param>
    /// <returns>This matrix.</returns>
    [DomName("rotateFromVectorSelf")]
    public DomMatrix RotateFromVectorSelf(Double x, Double y)
    {
        var angle = x == 0.0 && y == 0.0 ? 0.0 : Math.Atan2(y, x) * 180.0 / Math.PI;
        return Assign(Multiply(_values, Rotation(0.0, 0.0, 1.0, angle)), _is2D);
    }

    /// <summary>
    /// Post-multiplies a rotation in degrees around the axis (x, y, z); an axis with a non-zero
    /// x or y makes it 3D.
    /// </summary>
    /// <param name="x">The x of the axis.</param>
    /// <param name="y">The y of the axis.</param>
    /// <param name="z">The z of the axis.</param>
    /// <param name="angle">The angle in degrees.</param>
    /// <returns>This matrix.</returns>
    [DomName("rotateAxisAngleSelf")]
    public DomMatrix RotateAxisAngleSelf(Double x, Double y, Double z, Double angle) =>
        Assign(Multiply(_values, Rotation(x, y, z, angle)), _is2D && x == 0.0 && y == 0.0);

    /// <summary>
    /// Post-multiplies a skew along x.
    /// </summary>
    /// <param name="sx">The angle in degrees.</param>
    /// <returns>This matrix.</returns>
    [DomName("skewXSelf")]
    public DomMatrix SkewXSelf(Double sx) => Assign(Multiply(_values, Skewing(sx, 0.0)), _is2D);

    /// <summary>
    /// Post-multiplies a skew along y.
    /// </summary>
    /// <param name="sy">The angle in degrees.</param>
    /// <returns>This matrix.</returns>
    [DomName("skewYSelf")]
    public DomMatrix SkewYSelf(Double sy) => Assign(Multiply(_values, Skewing(0.0, sy)), _is2D);

    /// <summary>
    /// Inverts the matrix; if there is no inverse, all values become NaN and it becomes 3D.
    /// </summary>
    /// <returns>This matrix.</returns>
    [DomName("invertSelf")]
    public DomMatrix InvertSelf()
    {
        var inverse = Invert(_values);

        if (inverse is null)
        {
            Array.Fill(_values, Double.NaN);
            _is2D = false;
            return this;
        }

        return Assign(inverse, _is2D);
    }

    /// <summary>
    /// Replaces the matrix by a CSS transform list such as "translate(10px) rotate(45deg)"
    /// (or "none"). Only absolute lengths are accepted. It is 2D unless a 3D function occurs.
    /// </summary>
    /// <param name="transformList">The CSS text.</param>
    /// <returns>This matrix.</returns>
    /// <exception cref="FormatException">The text is no transform list.</exception>
    [DomName("setMatrixValue")]
    public DomMatrix SetMatrixValue(String? transformList)
    {
        var values = TransformListParser.Parse(transformList ?? String.Empty, out var is2D);
        return Assign(values, is2D);
    }

    DomMatrix Assign(Double[] values, Boolean is2D)
    {
        Array.Copy(values, _values, 16);
        _is2D = is2D;
        return this;
    }
}
