namespace AngleSharp.Dom.Geometry;

using AngleSharp.Attributes;
using System;
using System.Globalization;
using System.Text;

/// <summary>
/// A 4x4 matrix for 2D and 3D transformations that scripts cannot change. Points are column
/// vectors: m11..m14 form the first column and m41..m43 hold the translation. The values are
/// stored column by column, the order of toFloat64Array. The is2D flag is tracked apart from
/// the values, as the operations (or the creating array's length) decide it.
/// </summary>
[DomName("DOMMatrixReadOnly")]
public class DomMatrixReadOnly
{
    /// <summary>
    /// The values m11, m12, m13, m14, m21, …, m44; index 4 * (column - 1) + (row - 1).
    /// </summary>
    private protected readonly Double[] _values;
    private protected Boolean _is2D;

    /// <summary>
    /// Creates the identity matrix, which counts as 2D.
    /// </summary>
    [DomConstructor]
    public DomMatrixReadOnly()
        : this(Identity(), true)
    {
    }

    internal DomMatrixReadOnly(Double[] values, Boolean is2D)
    {
        _values = values;
        _is2D = is2D;
    }

    /// <summary>
    /// Creates a matrix from the dictionary after checking it; null gives the identity.
    /// </summary>
    /// <param name="other">The dictionary, if any.</param>
    /// <returns>The new matrix.</returns>
    /// <exception cref="ArgumentException">An alias pair differs, or is2D is true while a 3D
    /// member is set.</exception>
    [DomName("fromMatrix")]
    public static DomMatrixReadOnly FromMatrix(DomMatrixInit? other) =>
        new(FromInit(other, out var is2D), is2D);

    /// <summary>
    /// Creates a matrix from 6 values (a..f, 2D) or 16 values (m11, m12, …, m44, 3D).
    /// </summary>
    /// <param name="array">The values.</param>
    /// <returns>The new matrix.</returns>
    /// <exception cref="ArgumentException">The array has neither 6 nor 16 values.</exception>
    [DomName("fromFloat32Array")]
    public static DomMatrixReadOnly FromFloat32Array(Single[]? array) =>
        new(FromArray(ToDoubles(array), out var is2D), is2D);

    /// <summary>
    /// Creates a matrix from 6 values (a..f, 2D) or 16 values (m11, m12, …, m44, 3D).
    /// </summary>
    /// <param name="array">The values.</param>
    /// <returns>The new matrix.</returns>
    /// <exception cref="ArgumentException">The array has neither 6 nor 16 values.</exception>
    [DomName("fromFloat64Array")]
    public static DomMatrixReadOnly FromFloat64Array(Double[]? array) =>
        new(FromArray(array, out var is2D), is2D);

    /// <summary>
    /// Gets m11.
    /// </summary>
    [DomName("a")]
    public Double A => _values[0];

    /// <summary>
    /// Gets m12.
    /// </summary>
    [DomName("b")]
    public Double B => _values[1];

    /// <summary>
    /// Gets m21.
    /// </summary>
    [DomName("c")]
    public Double C => _values[4];

    /// <summary>
    /// Gets m22.
    /// </summary>
    [DomName("d")]
    public Double D => _values[5];

    /// <summary>
    /// Gets m41, the x translation.
    /// </summary>
    [DomName("e")]
    public Double E => _values[12];

    /// <summary>
    /// Gets m42, the y translation.
    /// </summary>
    [DomName("f")]
    public Double F => _values[13];

    /// <summary>
    /// Gets the value in column 1, row 1.
    /// </summary>
    [DomName("m11")]
    public Double M11 => _values[0];

    /// <summary>
    /// Gets the value in column 1, row 2.
    /// </summary>
    [DomName("m12")]
    public Double M12 => _values[1];

    /// <summary>
    /// Gets the value in column 1, row 3.
    /// </summary>
    [DomName("m13")]
    public Double M13 => _values[2];

    /// <summary>
    /// Gets the value in column 1, row 4.
    /// </summary>
    [DomName("m14")]
    public Double M14 => _values[3];

    /// <summary>
    /// Gets the value in column 2, row 1.
    /// </summary>
    [DomName("m21")]
    public Double M21 => _values[4];

    /// <summary>
    /// Gets the value in column 2, row 2.
    /// </summary>
    [DomName("m22")]
    public Double M22 => _values[5];

    /// <summary>
    /// Gets the value in column 2, row 3.
    /// </summary>
    [DomName("m23")]
    public Double M23 => _values[6];

    /// <summary>
    /// Gets the value in column 2, row 4.
    /// </summary>
    [DomName("m24")]
    public Double M24 => _values[7];

    /// <summary>
    /// Gets the value in column 3, row 1.
    /// </summary>
    [DomName("m31")]
    public Double M31 => _values[8];

    /// <summary>
    /// Gets the value in column 3, row 2.
    /// </summary>
    [DomName("m32")]
    public Double M32 => _values[9];

    /// <summary>
    /// Gets the value in column 3, row 3.
    /// </summary>
    [DomName("m33")]
    public Double M33 => _values[10];

    /// <summary>
    /// Gets the value in column 3, row 4.
    /// </summary>
    [DomName("m34")]
    public Double M34 => _values[11];

    /// <summary>
    /// Gets the value in column 4, row 1, the x translation.
    /// </summary>
    [DomName("m41")]
    public Double M41 => _values[12];

    /// <summary>
    /// Gets the value in column 4, row 2, the y translation.
    /// </summary>
    [DomName("m42")]
    public Double M42 => _values[13];

    /// <summary>
    /// Gets the value in column 4, row 3, the z translation.
    /// </summary>
    [DomName("m43")]
    public Double M43 => _values[14];

    /// <summary>
    /// Gets the value in column 4, row 4.
    /// </summary>
    [DomName("m44")]
    public Double M44 => _values[15];

    /// <summary>
    /// Gets whether the matrix is flagged 2D. Only a..f can then differ from the identity; a
    /// 3D matrix may still hold 2D values (e.g. one made from 16 values).
    /// </summary>
    [DomName("is2D")]
    public Boolean Is2D => _is2D;

    /// <summary>
    /// Gets whether all 16 values are those of the identity, whatever the is2D flag.
    /// </summary>
    [DomName("isIdentity")]
    public Boolean IsIdentity
    {
        get
        {
            for (var i = 0; i < 16; i++)
            {
                if (_values[i] != (i % 5 == 0 ? 1.0 : 0.0))
                {
                    return false;
                }
            }

            return true;
        }
    }

    /// <summary>
    /// Returns this matrix followed by a translation; a non-zero tz makes it 3D.
    /// </summary>
    /// <param name="tx">The x offset.</param>
    /// <param name="ty">The y offset.</param>
    /// <param name="tz">The z offset.</param>
    /// <returns>The new matrix.</returns>
    [DomName("translate")]
    public DomMatrix Translate(Double tx, Double ty, Double tz) => new DomMatrix(this).TranslateSelf(tx, ty, tz);

    /// <summary>
    /// Returns this matrix followed by a scaling around an origin; a missing scaleY is scaleX.
    /// </summary>
    /// <param name="scaleX">The x factor.</param>
    /// <param name="scaleY">The y factor, or null for scaleX.</param>
    /// <param name="scaleZ">The z factor; other than 1 makes it 3D.</param>
    /// <param name="originX">The x of the origin.</param>
    /// <param name="originY">The y of the origin.</param>
    /// <param name="originZ">The z of the origin; other than 0 makes it 3D.</param>
    /// <returns>The new matrix.</returns>
    [DomName("scale")]
    public DomMatrix Scale(Double scaleX, Double? scaleY, Double scaleZ, Double originX, Double originY, Double originZ) =>
        new DomMatrix(this).ScaleSelf(scaleX, scaleY, scaleZ, originX, originY, originZ);

    /// <summary>
    /// Returns this matrix followed by a 2D scaling (the legacy form).
    /// </summary>
    /// <param name="scaleX">The x factor.</param>
    /// <param name="scaleY">The y factor.</param>
    /// <returns>The new matrix.</returns>
    [DomName("scaleNonUniform")]
    public DomMatrix ScaleNonUniform(Double scaleX, Double scaleY) =>
        new DomMatrix(this).ScaleSelf(scaleX, scaleY, 1.0, 0.0, 0.0, 0.0);

    /// <summary>
    /// Returns this matrix followed by a uniform scaling in all three axes around an origin.
    /// </summary>
    /// <param name="scale">The factor; other than 1 makes it 3D.</param>
    /// <param name="originX">The x of the origin.</param>
    /// <param name="originY">The y of the origin.</param>
    /// <param name="originZ">The z of the origin.</param>
    /// <returns>The new matrix.</returns>
    [DomName("scale3d")]
    public DomMatrix Scale3d(Double scale, Double originX, Double originY, Double originZ) =>
        new DomMatrix(this).Scale3dSelf(scale, originX, originY, originZ);

    /// <summary>
    /// Returns this matrix followed by rotations in degrees: around z, then y, then x. With
    /// one angle only, it is the z angle.
    /// </summary>
    /// <param name="rotX">The x angle, or the z angle if the others are null.</param>
    /// <param name="rotY">The y angle, if any.</param>
    /// <param name="rotZ">The z angle, if any.</param>
    /// <returns>The new matrix.</returns>
    [DomName("rotate")]
    public DomMatrix Rotate(Double rotX, Double? rotY, Double? rotZ) =>
        new DomMatrix(this).RotateSelf(rotX, rotY, rotZ);

    /// <summary>
    /// Returns this matrix followed by a 2D rotation by the angle of the vector (x, y).
    /// </summary>
    /// <param name="x">The x of the vector.</param>
    /// <param name="y">The y of the vector.</param>
    /// <returns>The new matrix.</returns>
    [DomName("rotateFromVector")]
    public DomMatrix RotateFromVector(Double x, Double y) =>
        new DomMatrix(this).RotateFromVectorSelf(x, y);

    /// <summary>
    /// Returns this matrix followed by a rotation in degrees around the axis (x, y, z).
    /// </summary>
    /// <param name="x">The x of the axis.</param>
    /// <param name="y">The y of the axis.</param>
    /// <param name="z">The z of the axis.</param>
    /// <param name="angle">The angle in degrees.</param>
    /// <returns>The new matrix.</returns>
    [DomName("rotateAxisAngle")]
    public DomMatrix RotateAxisAngle(Double x, Double y, Double z, Double angle) =>
        new DomMatrix(this).RotateAxisAngleSelf(x, y, z, angle);

    /// <summary>
    /// Returns this matrix followed by a skew along x.
    /// </summary>
    /// <param name="sx">The angle in degrees.</param>
    /// <returns>The new matrix.</returns>
    [DomName("skewX")]
    public DomMatrix SkewX(Double sx) => new DomMatrix(this).SkewXSelf(sx);

    /// <summary>
    /// Returns this matrix followed by a skew along y.
    /// </summary>
    /// <param name="sy">The angle in degrees.</param>
    /// <returns>The new matrix.</returns>
    [DomName("skewY")]
    public DomMatrix SkewY(Double sy) => new DomMatrix(this).SkewYSelf(sy);

    /// <summary>
    /// Returns this matrix times the other one (this · other), so other applies first.
    /// </summary>
    /// <param name="other">The other matrix as a dictionary; null is the identity.</param>
    /// <returns>The new matrix.</returns>
    [DomName("multiply")]
    public DomMatrix Multiply(DomMatrixInit? other) => new DomMatrix(this).MultiplySelf(other);

    /// <summary>
    /// Returns this matrix followed by a mirror at the y axis (x becomes -x).
    /// </summary>
    /// <returns>The new matrix.</returns>
    [DomName("flipX")]
    public DomMatrix FlipX() => new(Multiply(_values, Create2D(-1.0, 0.0, 0.0, 1.0, 0.0, 0.0)), _is2D);

    /// <summary>
    /// Returns this matrix followed by a mirror at the x axis (y becomes -y).
    /// </summary>
    /// <returns>The new matrix.</returns>
    [DomName("flipY")]
    public DomMatrix FlipY() => new(Multiply(_values, Create2D(1.0, 0.0, 0.0, -1.0, 0.0, 0.0)), _is2D);

    /// <summary>
    /// Returns the inverse; if there is none, all values are NaN and the result is 3D.
    /// </summary>
    /// <returns>The new matrix.</returns>
    [DomName("inverse")]
    public DomMatrix Inverse() => new DomMatrix(this).InvertSelf();

    /// <summary>
    /// Transforms the point (as a column vector) with this matrix.
    /// </summary>
    /// <param name="point">The point dictionary; null is the origin with w 1.</param>
    /// <returns>The transformed point.</returns>
    [DomName("transformPoint")]
    public DomPoint TransformPoint(DomPointInit? point) =>
        Transform(point?.X ?? 0.0, point?.Y ?? 0.0, point?.Z ?? 0.0, point?.W ?? 1.0);

    /// <summary>
    /// Gets the 16 values column by column: m11, m12, m13, m14, m21, …, m44.
    /// </summary>
    /// <returns>A new array.</returns>
    [DomName("toFloat32Array")]
    public Single[] ToFloat32Array() => Array.ConvertAll(_values, value => (Single)value);

    /// <summary>
    /// Gets the 16 values column by column: m11, m12, m13, m14, m21, …, m44.
    /// </summary>
    /// <returns>A new array.</returns>
    [DomName("toFloat64Array")]
    public Double[] ToFloat64Array() => (Double[])_values.Clone();

    /// <summary>
    /// Serializes the matrix as CSS: matrix(a, b, c, d, e, f) when 2D, else matrix3d with the
    /// 16 values column by column. The numbers are written as JavaScript writes them.
    /// </summary>
    /// <returns>The CSS text.</returns>
    /// <exception cref="InvalidOperationException">A value is NaN or infinite.</exception>
    [DomName("toString")]
    public override String ToString()
    {
        var values = _is2D ? new[] { A, B, C, D, E, F } : _values;
        var sb = new StringBuilder(_is2D ? "matrix(" : "matrix3d(");

        for (var i = 0; i < values.Length; i++)
        {
            if (!Double.IsFinite(values[i]))
            {
                throw new InvalidOperationException("A matrix with a non-finite value cannot be serialized.");
            }

            sb.Append(i > 0 ? ", " : String.Empty).Append(Serialize(values[i]));
        }

        return sb.Append(')').ToString();
    }

    internal DomPoint Transform(Double x, Double y, Double z, Double w)
    {
        var m = _values;
        return new DomPoint(
            m[0] * x + m[4] * y + m[8] * z + m[12] * w,
            m[1] * x + m[5] * y + m[9] * z + m[13] * w,
            m[2] * x + m[6] * y + m[10] * z + m[14] * w,
            m[3] * x + m[7] * y + m[11] * z + m[15] * w);
    }

    internal static Double[] Identity() => [1.0, 0.0, 0.0, 0.0, 0.0, 1.0, 0.0, 0.0, 0.0, 0.0, 1.0, 0.0, 0.0, 0.0, 0.0, 1.0];

    internal static Double[] Create2D(Double a, Double b, Double c, Double d, Double e, Double f) =>
        [a, b, 0.0, 0.0, c, d, 0.0, 0.0, 0.0, 0.0, 1.0, 0.0, e, f, 0.0, 1.0];

    internal static Double[] Translation(Double tx, Double ty, Double tz)
    {
        var m = Identity();
        m[12] = tx;
        m[13] = ty;
        m[14] = tz;
        return m;
    }

    internal static Double[] Scaling(Double sx, Double sy, Double sz)
    {
        var m = Identity();
        m[0] = sx;
        m[5] = sy;
        m[10] = sz;
        return m;
    }

    /// <summary>
    /// The skew by angles in degrees: tan(ax) goes to c (m21), tan(ay) to b (m12).
    /// </summary>
    internal static Double[] Skewing(Double ax, Double ay) =>
        Create2D(1.0, Math.Tan(ay * Math.PI / 180.0), Math.Tan(ax * Math.PI / 180.0), 1.0, 0.0, 0.0);

    /// <summary>
    /// The rotation around the axis (x, y, z) by the angle in degrees, the one of CSS rotate3d
    /// written with the full angle (Rodrigues), so rotate(90) gives cos 90° and not a
    /// half-angle rounding; a zero axis gives the identity.
    /// </summary>
    internal static Double[] Rotation(Double x, Double y, Double z, Double angle)
    {
        var length = Math.Sqrt(x * x + y * y + z * z);

        if (length == 0.0)
        {
            return Identity();
        }

        x /= length;
        y /= length;
        z /= length;
        var radians = angle * Math.PI / 180.0;
        var c = Math.Cos(radians);
        var s = Math.Sin(radians);
        var t = 1.0 - c;
        return
        [
            c + x * x * t, x * y * t + z * s, x * z * t - y * s, 0.0,
            x * y * t - z * s, c + y * y * t, y * z * t + x * s, 0.0,
            x * z * t + y * s, y * z * t - x * s, c + z * z * t, 0.0,
            0.0, 0.0, 0.0, 1.0,
        ];
    }

    /// <summary>
    /// The product left · right, both stored column by column.
    /// </summary>
    internal static Double[] Multiply(Double[] left, Double[] right)
    {
        var result = new Double[16];

        for (var column = 0; column < 4; column++)
        {
            for (var row = 0; row < 4; row++)
            {
                var sum = 0.0;

                for (var k = 0; k < 4; k++)
                {
                    sum += left[k * 4 + row] * right[column * 4 + k];
                }

                result[column * 4 + row] = sum;
            }
        }

        return result;
    }

    /// <summary>
    /// Inverts by Gauss-Jordan elimination with partial pivoting. Inverting the transpose
    /// gives the transposed inverse, so the storage order does not matter here.
    /// </summary>
    /// <returns>The inverse, or null if the matrix is singular or holds a non-finite value.</returns>
    internal static Double[]? Invert(Double[] values)
    {
        var a = (Double[])values.Clone();
        var inverse = Identity();

        foreach (var value in a)
        {
            if (!Double.IsFinite(value))
            {
                return null;
            }
        }

        for (var col = 0; col < 4; col++)
        {
            var pivot = col;

            for (var row = col + 1; row < 4; row++)
            {
                if (Math.Abs(a[row * 4 + col]) > Math.Abs(a[pivot * 4 + col]))
                {
                    pivot = row;
                }
            }

            if (a[pivot * 4 + col] == 0.0)
            {
                return null;
            }

            for (var k = 0; k < 4; k++)
            {
                (a[col * 4 + k], a[pivot * 4 + k]) = (a[pivot * 4 + k], a[col * 4 + k]);
                (inverse[col * 4 + k], inverse[pivot * 4 + k]) = (inverse[pivot * 4 + k], inverse[col * 4 + k]);
            }

            var factor = a[col * 4 + col];

            for (var k = 0; k < 4; k++)
            {
                a[col * 4 + k] /= factor;
                inverse[col * 4 + k] /= factor;
            }

            for (var row = 0; row < 4; row++)
            {
                var scale = a[row * 4 + col];

                if (row != col && scale != 0.0)
                {
                    for (var k = 0; k < 4; k++)
                    {
                        a[row * 4 + k] -= scale * a[col * 4 + k];
                        inverse[row * 4 + k] -= scale * inverse[col * 4 + k];
                    }
                }
            }
        }

        return inverse;
    }

    /// <summary>
    /// Checks the dictionary and fills in what is missing, as the Geometry spec's "validate
    /// and fixup" does, without changing the dictionary.
    /// </summary>
    internal static Double[] FromInit(DomMatrixInit? init, out Boolean is2D)
    {
        if (init is null)
        {
            is2D = true;
            return Identity();
        }

        var m11 = Alias(init.A, init.M11, "a", "m11", 1.0);
        var m12 = Alias(init.B, init.M12, "b", "m12", 0.0);
        var m21 = Alias(init.C, init.M21, "c", "m21", 0.0);
        var m22 = Alias(init.D, init.M22, "d", "m22", 1.0);
        var m41 = Alias(init.E, init.M41, "e", "m41", 0.0);
        var m42 = Alias(init.F, init.M42, "f", "m42", 0.0);
        var flat = IsZero(init.M13) && IsZero(init.M14) && IsZero(init.M23) && IsZero(init.M24) &&
            IsZero(init.M31) && IsZero(init.M32) && IsZero(init.M34) && IsZero(init.M43) &&
            (init.M33 ?? 1.0) == 1.0 && (init.M44 ?? 1.0) == 1.0;

        if (init.Is2D == true && !flat)
        {
            throw new ArgumentException("A 2D matrix cannot have 3D members other than 0 (or 1 for m33 and m44).", nameof(init));
        }

        is2D = init.Is2D ?? flat;
        return is2D
            ? Create2D(m11, m12, m21, m22, m41, m42)
            :
            [
                m11, m12, init.M13 ?? 0.0, init.M14 ?? 0.0,
                m21, m22, init.M23 ?? 0.0, init.M24 ?? 0.0,
                init.M31 ?? 0.0, init.M32 ?? 0.0, init.M33 ?? 1.0, init.M34 ?? 0.0,
                m41, m42, init.M43 ?? 0.0, init.M44 ?? 1.0,
            ];
    }

    internal static Double[] FromArray(Double[]? array, out Boolean is2D)
    {
        switch (array?.Length)
        {
            case 6:
                is2D = true;
                return Create2D(array[0], array[1], array[2], array[3], array[4], array[5]);
            case 16:
                is2D = false;
                return (Double[])array.Clone();
            default:
                throw new ArgumentException("The array must hold 6 or 16 values.", nameof(array));
        }
    }

    static Double[]? ToDoubles(Single[]? array) =>
        array is null ? null : Array.ConvertAll(array, value => (Double)value);

    static Boolean IsZero(Double? value) => (value ?? 0.0) == 0.0;

    /// <summary>
    /// Both members of an alias pair may be given only if they are the same value (NaN equals
    /// NaN, and 0 equals -0).
    /// </summary>
    static Double Alias(Double? alias, Double? member, String aliasName, String memberName, Double fallback)
    {
        if (alias.HasValue && member.HasValue && alias.Value != member.Value && !(Double.IsNaN(alias.Value) && Double.IsNaN(member.Value)))
        {
            throw new ArgumentException($"The members {aliasName} and {memberName} differ.");
        }

        return member ?? alias ?? fallback;
    }

    /// <summary>
    /// Writes the number as JavaScript's Number toString does: the shortest digits that read
    /// back the same, plain for exponents from -7 to 20, else as d.ddde±x.
    /// </summary>
    static String Serialize(Double value)
    {
        if (value == 0.0)
        {
            return "0";
        }

        var shortest = Math.Abs(value).ToString("R", CultureInfo.InvariantCulture);
        var mark = shortest.IndexOf('E');
        var mantissa = mark < 0 ? shortest : shortest[..mark];
        var exponent = mark < 0 ? 0 : Int32.Parse(shortest[(mark + 1)..], CultureInfo.InvariantCulture);
        var point = mantissa.IndexOf('.');
        var digits = point < 0 ? mantissa : mantissa.Remove(point, 1);
        var n = (point < 0 ? mantissa.Length : point) + exponent;
        var leading = digits.Length - digits.TrimStart('0').Length;
        digits = digits.Trim('0');
        n -= leading;
        var k = digits.Length;
        var sign = value < 0 ? "-" : String.Empty;

        if (k <= n && n <= 21)
        {
            return sign + digits + new String('0', n - k);
        }
        else if (0 < n && n <= 21)
        {
            return sign + digits[..n] + "." + digits[n..];
        }
        else if (-6 < n && n <= 0)
        {
            return sign + "0." + new String('0', -n) + digits;
        }

        var e = n - 1;
        return sign + digits[..1] + (k > 1 ? "." + digits[1..] : String.Empty) + "e" + (e < 0 ? "-" : "+") + Math.Abs(e).ToString(CultureInfo.InvariantCulture);
    }
}
