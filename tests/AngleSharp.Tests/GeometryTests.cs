/*
 * Exercises the DOM geometry types: matrices built from chained transforms, points mapped through
 * them, inverses, CSS transform strings, quads and rectangles. Each test starts from a fresh
 * identity DomMatrix, and each Self method returns the same matrix, so calls chain. The expected
 * numbers are worked by hand, and several tests check the order in which chained transforms apply.
 * The tests also check when a matrix counts as 2D or identity, and which exceptions bad input
 * raises.
 */
namespace AngleSharp.Tests;

using AngleSharp.Dom.Geometry;
using System;
using Xunit;

public class GeometryTests
{
    [Fact]
    public void MultiplyPostMultipliesChecksInitAndTracks2D()
    {
        // Multiply post-multiplies: the scale acts before the translation, so the translation
        // column keeps 10 and 20. In column-major order the array then reads a=2 and d=3 on the
        // diagonal, with e=10 and f=20 in the 13th and 14th slots.
        var m = new DomMatrix().TranslateSelf(10, 20, 0).Multiply(new DomMatrixInit { A = 2, D = 3 });
        Assert.Equal([2.0, 0, 0, 0, 0, 3, 0, 0, 0, 0, 1, 0, 10, 20, 0, 1], m.ToFloat64Array());
        Assert.True(m.Is2D);
        // A nonzero M33 other than 1 leaves the 2D plane, so the product is no longer 2D.
        Assert.False(m.Multiply(new DomMatrixInit { M33 = 2 }).Is2D);
        // Pre-multiplying applies the scale after the translation, so the translation is scaled
        // too: E = 2·10 = 20 and F = 3·20 = 60. M11 is the 3D alias of A.
        var pre = new DomMatrix().TranslateSelf(10, 20, 0).PreMultiplySelf(new DomMatrixInit { M11 = 2, D = 3 });
        Assert.Equal((20.0, 60.0), (pre.E, pre.F));
        // A and M11 name the same entry, and giving them different values is rejected.
        Assert.Throws<ArgumentException>(() => DomMatrix.FromMatrix(new DomMatrixInit { A = 1, M11 = 2 }));
        // An init that claims Is2D but sets a 3D-only entry such as M13 is rejected.
        Assert.Throws<ArgumentException>(() => DomMatrix.FromMatrix(new DomMatrixInit { Is2D = true, M13 = 1 }));
        // Only arrays of 6 (2D) or 16 (3D) values are accepted, so 5 values throw.
        Assert.Throws<ArgumentException>(() => DomMatrix.FromFloat32Array(new Single[5]));
    }

    [Fact]
    public void TransformPointAppliesTheLastTransformFirst()
    {
        // The rotation applies first and turns (1, 0) into (0, 1). The translation then adds 10 to
        // x, giving (10, 1).
        var p = new DomMatrix().TranslateSelf(10, 0, 0).RotateSelf(90, null, null).TransformPoint(new DomPointInit { X = 1 });
        Assert.Equal(10, p.X, 12);
        Assert.Equal(1, p.Y, 12);
        // The null Y scale takes X's value of 2, and scaling happens around the origin (5, 5).
        // Point (6, 6) sits at offset (1, 1), which scales to (2, 2) and maps back to (7, 7).
        var s = new DomMatrix().ScaleSelf(2, null, 1, 5, 5, 0).TransformPoint(new DomPointInit { X = 6, Y = 6 });
        Assert.Equal((7.0, 7.0), (s.X, s.Y));
        // M43 is the z translation, so z becomes 3 + 4·w = 3 + 4·1 = 7.
        Assert.Equal(7, new DomPointReadOnly(1, 2, 3, 1).MatrixTransform(new DomMatrixInit { M43 = 4 }).Z);
        // A 45° skew adds tan 45 · y to x: 1 + 1·2 = 3.
        var skew = new DomMatrix().SkewXSelf(45).TransformPoint(new DomPointInit { X = 1, Y = 2 });
        Assert.Equal(3, skew.X, 12);
    }

    [Fact]
    public void InverseUndoesTheMatrixOrGivesNaN()
    {
        var m = new DomMatrix().TranslateSelf(3, 4, 5).RotateAxisAngleSelf(1, 1, 0, 30).ScaleSelf(2, 3, 4, 0, 0, 0);
        // Mapping a point forward and then through the inverse must return it, up to rounding.
        var p = m.Inverse().TransformPoint(ToInit(m.TransformPoint(new DomPointInit { X = 1, Y = 2, Z = 3 })));
        Assert.Equal((1.0, 2.0, 3.0), (Math.Round(p.X, 9), Math.Round(p.Y, 9), Math.Round(p.Z, 9)));
        // A zero X scale makes the matrix singular. Inverting it fills every entry with NaN and
        // marks the matrix 3D.
        var singular = new DomMatrix().ScaleSelf(0, null, 1, 0, 0, 0).InvertSelf();
        Assert.True(Double.IsNaN(singular.M11) && Double.IsNaN(singular.M44) && !singular.Is2D);
        // A matrix with non-finite entries cannot be written as a CSS string.
        Assert.Throws<InvalidOperationException>(() => singular.ToString());
    }

    [Fact]
    public void Is2DAndIsIdentityFollowTheOperations()
    {
        Assert.True(new DomMatrix().IsIdentity && new DomMatrix().Is2D);
        Assert.True(new DomMatrix().RotateSelf(45, null, null).Is2D);
        // A rotation about the Y axis leaves the plane, unlike the plain 45° rotation above.
        Assert.False(new DomMatrix().RotateSelf(0, 10, null).Is2D);
        Assert.False(new DomMatrix().TranslateSelf(0, 0, 1).Is2D);
        Assert.False(new DomMatrix().Scale3d(2, 0, 0, 0).Is2D);
        // Building from 16 values always gives a 3D matrix, even when the values are the identity.
        var from16 = DomMatrix.FromFloat64Array(new DomMatrix().ToFloat64Array());
        Assert.True(from16.IsIdentity && !from16.Is2D);
        Assert.False(new DomMatrix().FlipX().IsIdentity);
    }

    [Fact]
    public void SerializesAndParsesCssTransforms()
    {
        // 1in converts to 96px. The scale comes after the translation, so the translation stays at
        // (10, 96) while a and d become 2.
        Assert.Equal("matrix(2, 0, 0, 2, 10, 96)", new DomMatrix().SetMatrixValue("translate(10px, 1in) scale(2)").ToString());
        // A z translation needs the 3D form, so it serialises as matrix3d.
        Assert.Equal("matrix3d(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 5, 1)", new DomMatrix().SetMatrixValue("translateZ(5px)").ToString());
        // Numbers are formatted with exponents for very large and very small values, as 1e+21 and
        // 1e-7.
        Assert.Equal("matrix(1, 0, 0, 1, 1e+21, 1e-7)", new DomMatrix().TranslateSelf(1e21, 1e-7, 0).ToString());
        // "none" resets the matrix to identity and drops the earlier translation.
        Assert.True(new DomMatrix().TranslateSelf(1, 0, 0).SetMatrixValue("none").IsIdentity);
        // A font-relative length such as em is rejected, and so is an unclosed parenthesis below.
        Assert.Throws<FormatException>(() => new DomMatrix().SetMatrixValue("translate(1em)"));
        Assert.Throws<FormatException>(() => new DomMatrix().SetMatrixValue("rotate(45deg"));
    }

    [Fact]
    public void QuadBoundsAndRectEdgesHandleAnyOrder()
    {
        // Bounds take the minimum and maximum over the points: x runs from -3 to 4 (width 7) and y
        // from -1 to 5 (height 6).
        var bounds = new DomQuad(new DomPointInit { X = 1, Y = 5 }, new DomPointInit { X = -3, Y = 2 }, null, new DomPointInit { X = 4, Y = -1 }).GetBounds();
        Assert.Equal((-3.0, -1.0, 7.0, 6.0), (bounds.X, bounds.Y, bounds.Width, bounds.Height));
        var quad = DomQuad.FromRect(new DomRectInit { X = 1, Y = 2, Width = 3, Height = 4 });
        // The corners go clockwise from the origin: P3 = (1+3, 2+4) = (4, 6) and P4 = (1, 6).
        Assert.Equal((4.0, 6.0, 1.0, 6.0), (quad.P3.X, quad.P3.Y, quad.P4.X, quad.P4.Y));
        var rect = new DomRectReadOnly(10, 10, -4, -6);
        // A negative width or height flips the edges: Left = min(10, 10-4) = 6, Top = min(10,
        // 10-6) = 4, and Right and Bottom are 10.
        Assert.Equal((6.0, 4.0, 10.0, 10.0), (rect.Left, rect.Top, rect.Right, rect.Bottom));
    }

    /// <summary>
    /// Copies a computed point into an init, because TransformPoint takes an init and not a
    /// DomPoint.
    /// </summary>
    static DomPointInit ToInit(DomPoint p) => new() { X = p.X, Y = p.Y, Z = p.Z, W = p.W };
}
