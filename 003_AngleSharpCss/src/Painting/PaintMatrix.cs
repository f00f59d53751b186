/*
 * Stores a 2D affine transform as six numbers, mapping (x, y) to (A·x + C·y + E, B·x + D·y + F),
 * with composition, inversion and point mapping.
 */
namespace AngleSharp.Css.Painting;

using System;

/// <summary>
/// An affine matrix used by canvas drawing operations.
/// </summary>
internal readonly struct PaintMatrix
{
    public PaintMatrix(
        double a, double b,
        double c, double d,
        double e, double f)
    {
        A = a;
        B = b;
        C = c;
        D = d;
        E = e;
        F = f;
    }

    public double A { get; }

    public double B { get; }

    public double C { get; }

    public double D { get; }

    public double E { get; }

    public double F { get; }

    public double Determinant => A * D - B * C;

    public bool IsInvertible => Determinant != 0.0 && !Double.IsNaN(Determinant) && !Double.IsInfinity(Determinant);

    /// <summary>
    /// Uniform scale with the same area change: scaling by 2 and 8 gives a determinant of 16, so
    /// Scale is 4.
    /// </summary>
    public double Scale => Math.Sqrt(Math.Abs(Determinant));

    /// <summary>
    /// Applying the result equals applying m first and then this matrix.
    /// </summary>
    public PaintMatrix Multiply(PaintMatrix m) => new PaintMatrix(
        A * m.A + C * m.B,
        B * m.A + D * m.B,
        A * m.C + C * m.D,
        B * m.C + D * m.D,
        A * m.E + C * m.F + E,
        B * m.E + D * m.F + F);

    /// <summary>
    /// Divides by the determinant without a check; a singular matrix gives infinite or NaN entries,
    /// so IsInvertible is the precondition.
    /// </summary>
    public PaintMatrix Invert()
    {
        var determinant = Determinant;
        return new PaintMatrix(
            D / determinant,
            -B / determinant,
            -C / determinant,
            A / determinant,
            (C * F - D * E) / determinant,
            (B * E - A * F) / determinant);
    }

    public PaintPoint Apply(double x, double y) => new PaintPoint(
        A * x + C * y + E,
        B * x + D * y + F);

    public PaintPoint Apply(PaintPoint p) => Apply(p.X, p.Y);

    public static readonly PaintMatrix Identity = new PaintMatrix(1, 0, 0, 1, 0, 0);
}
