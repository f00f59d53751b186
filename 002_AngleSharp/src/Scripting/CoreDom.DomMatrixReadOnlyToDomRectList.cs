using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using AngleSharp.Dom.Geometry;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Dom.Events;
using AngleSharp.Media.Dom;
using AngleSharp.Scripting;
using AngleSharp.Svg.Dom;
using AngleSharp.Text;
using System;
using System.CodeDom.Compiler;
using System.Net.Cache;

namespace AngleSharp.Scripting
{
    public static partial class CoreDom
    {

        private static void R178(DomRegistry registry)
        {
            // Arguments read with a fallback sit under signatures starting at 0. fromFloat32Array
            // and fromFloat64Array read theirs without a fallback, and their signatures start at
            // 1.
            registry.Type<DomMatrixReadOnly>("DOMMatrixReadOnly").Constructor(_ =>
                new DomMatrixReadOnly()
            ).Static("fromMatrix", a =>
                DomMatrixReadOnly.FromMatrix(a.Get<DomMatrixInit>(0, null))
            , new DomSignature(0, false, [typeof(DomMatrixInit)])).Static("fromFloat32Array", a =>
                DomMatrixReadOnly.FromFloat32Array(a.Get<Single[]>(0))
            , new DomSignature(1, false, [typeof(Single[])])).Static("fromFloat64Array", a =>
                DomMatrixReadOnly.FromFloat64Array(a.Get<Double[]>(0))
            , new DomSignature(1, false, [typeof(Double[])])).Property<Double>("a", t =>
                t.A
            ).Property<Double>("b", t =>
                t.B
            ).Property<Double>("c", t =>
                t.C
            ).Property<Double>("d", t =>
                t.D
            ).Property<Double>("e", t =>
                t.E
            ).Property<Double>("f", t =>
                t.F
            ).Property<Double>("m11", t =>
                t.M11
            ).Property<Double>("m12", t =>
                t.M12
            ).Property<Double>("m13", t =>
                t.M13
            ).Property<Double>("m14", t =>
                t.M14
            ).Property<Double>("m21", t =>
                t.M21
            ).Property<Double>("m22", t =>
                t.M22
            ).Property<Double>("m23", t =>
                t.M23
            ).Property<Double>("m24", t =>
                t.M24
            ).Property<Double>("m31", t =>
                t.M31
            ).Property<Double>("m32", t =>
                t.M32
            ).Property<Double>("m33", t =>
                t.M33
            ).Property<Double>("m34", t =>
                t.M34
            ).Property<Double>("m41", t =>
                t.M41
            ).Property<Double>("m42", t =>
                t.M42
            ).Property<Double>("m43", t =>
                t.M43
            ).Property<Double>("m44", t =>
                t.M44
            ).Property<Boolean>("is2D", t =>
                t.Is2D
            ).Property<Boolean>("isIdentity", t =>
                t.IsIdentity
            ).Method("translate", (t, a) =>
                t.Translate(a.Get<Double>(0, 0), a.Get<Double>(1, 0), a.Get<Double>(2, 0))
            , new DomSignature(0, false, [typeof(Double), typeof(Double), typeof(Double)])).Method("scale", (t, a) =>
                t.Scale(a.Get<Double>(0, 1), a.Get<System.Nullable<Double>>(1, null), a.Get<Double>(2, 1), a.Get<Double>(3, 0), a.Get<Double>(4, 0), a.Get<Double>(5, 0))
            , new DomSignature(0, false, [typeof(Double), typeof(System.Nullable<Double>), typeof(Double), typeof(Double), typeof(Double), typeof(Double)])).Method("scaleNonUniform", (t, a) =>
                t.ScaleNonUniform(a.Get<Double>(0, 1), a.Get<Double>(1, 1))
            , new DomSignature(0, false, [typeof(Double), typeof(Double)])).Method("scale3d", (t, a) =>
                t.Scale3d(a.Get<Double>(0, 1), a.Get<Double>(1, 0), a.Get<Double>(2, 0), a.Get<Double>(3, 0))
            , new DomSignature(0, false, [typeof(Double), typeof(Double), typeof(Double), typeof(Double)])).Method("rotate", (t, a) =>
                t.Rotate(a.Get<Double>(0, 0), a.Get<System.Nullable<Double>>(1, null), a.Get<System.Nullable<Double>>(2, null))
            , new DomSignature(0, false, [typeof(Double), typeof(System.Nullable<Double>), typeof(System.Nullable<Double>)])).Method("rotateFromVector", (t, a) =>
                t.RotateFromVector(a.Get<Double>(0, 0), a.Get<Double>(1, 0))
            , new DomSignature(0, false, [typeof(Double), typeof(Double)])).Method("rotateAxisAngle", (t, a) =>
                t.RotateAxisAngle(a.Get<Double>(0, 0), a.Get<Double>(1, 0), a.Get<Double>(2, 0), a.Get<Double>(3, 0))
            , new DomSignature(0, false, [typeof(Double), typeof(Double), typeof(Double), typeof(Double)])).Method("skewX", (t, a) =>
                t.SkewX(a.Get<Double>(0, 0))
            , new DomSignature(0, false, [typeof(Double)])).Method("skewY", (t, a) =>
                t.SkewY(a.Get<Double>(0, 0))
            , new DomSignature(0, false, [typeof(Double)])).Method("multiply", (t, a) =>
                t.Multiply(a.Get<DomMatrixInit>(0, null))
            , new DomSignature(0, false, [typeof(DomMatrixInit)])).Method("flipX", (t, a) =>
                t.FlipX()
            ).Method("flipY", (t, a) =>
                t.FlipY()
            ).Method("inverse", (t, a) =>
                t.Inverse()
            ).Method("transformPoint", (t, a) =>
                t.TransformPoint(a.Get<DomPointInit>(0, null))
            , new DomSignature(0, false, [typeof(DomPointInit)])).Method("toFloat32Array", (t, a) =>
                t.ToFloat32Array()
            ).Method("toFloat64Array", (t, a) =>
                t.ToFloat64Array()
            ).Method("toString", (t, a) =>
                t.ToString()
            );
        }

        private static void R179(DomRegistry registry)
        {
            // Coordinates come from DomPointReadOnly through Inherits. This adds only a
            // constructor, fromPoint and the alias SVGPoint.
            registry.Type<DomPoint>("DOMPoint").Inherits<DomPointReadOnly>().Alias("SVGPoint").Constructor(a =>
                new DomPoint(a.Get<Double>(0, 0), a.Get<Double>(1, 0), a.Get<Double>(2, 0), a.Get<Double>(3, 1))
            , new DomSignature(0, false, [typeof(Double), typeof(Double), typeof(Double), typeof(Double)])).Static("fromPoint", a =>
                DomPoint.FromPoint(a.Get<DomPointInit>(0, null))
            , new DomSignature(0, false, [typeof(DomPointInit)]));
        }

        private static void R180(DomRegistry registry)
        {
            // Unlike DOMPointReadOnly, each member here has a setter as well as a getter.
            registry.Type<DomPointInit>("DOMPointInit").Property<Double>("x", t =>
                t.X, (t, v) => t.X = v
            ).Property<Double>("y", t =>
                t.Y, (t, v) => t.Y = v
            ).Property<Double>("z", t =>
                t.Z, (t, v) => t.Z = v
            ).Property<Double>("w", t =>
                t.W, (t, v) => t.W = v
            );
        }

        private static void R181(DomRegistry registry)
        {
            // The same fallbacks as DOMPoint: x, y and z are 0 and w is 1. Properties have no
            // setters.
            registry.Type<DomPointReadOnly>("DOMPointReadOnly").Constructor(a =>
                new DomPointReadOnly(a.Get<Double>(0, 0), a.Get<Double>(1, 0), a.Get<Double>(2, 0), a.Get<Double>(3, 1))
            , new DomSignature(0, false, [typeof(Double), typeof(Double), typeof(Double), typeof(Double)])).Static("fromPoint", a =>
                DomPointReadOnly.FromPoint(a.Get<DomPointInit>(0, null))
            , new DomSignature(0, false, [typeof(DomPointInit)])).Property<Double>("x", t =>
                t.X
            ).Property<Double>("y", t =>
                t.Y
            ).Property<Double>("z", t =>
                t.Z
            ).Property<Double>("w", t =>
                t.W
            ).Method("toJSON", (t, a) =>
                t.ToJson()
            ).Method("matrixTransform", (t, a) =>
                t.MatrixTransform(a.Get<DomMatrixInit>(0, null))
            , new DomSignature(0, false, [typeof(DomMatrixInit)]));
        }

        private static void R182(DomRegistry registry)
        {
            // Each corner falls back to null when omitted, and the constructor receives that null.
            registry.Type<DomQuad>("DOMQuad").Constructor(a =>
                new DomQuad(a.Get<DomPointInit>(0, null), a.Get<DomPointInit>(1, null), a.Get<DomPointInit>(2, null), a.Get<DomPointInit>(3, null))
            , new DomSignature(0, false, [typeof(DomPointInit), typeof(DomPointInit), typeof(DomPointInit), typeof(DomPointInit)])).Static("fromRect", a =>
                DomQuad.FromRect(a.Get<DomRectInit>(0, null))
            , new DomSignature(0, false, [typeof(DomRectInit)])).Static("fromQuad", a =>
                DomQuad.FromQuad(a.Get<DomQuadInit>(0, null))
            , new DomSignature(0, false, [typeof(DomQuadInit)])).Property<IDomPoint>("p1", t =>
                t.P1
            ).Property<IDomPoint>("p2", t =>
                t.P2
            ).Property<IDomPoint>("p3", t =>
                t.P3
            ).Property<IDomPoint>("p4", t =>
                t.P4
            ).Method("getBounds", (t, a) =>
                t.GetBounds()
            );
        }

        private static void R183(DomRegistry registry)
        {
            // Each corner is a DomPointInit with a setter, so a script can replace it.
            registry.Type<DomQuadInit>("DOMQuadInit").Property<DomPointInit>("p1", t =>
                t.P1, (t, v) => t.P1 = v
            ).Property<DomPointInit>("p2", t =>
                t.P2, (t, v) => t.P2 = v
            ).Property<DomPointInit>("p3", t =>
                t.P3, (t, v) => t.P3 = v
            ).Property<DomPointInit>("p4", t =>
                t.P4, (t, v) => t.P4 = v
            );
        }

        private static void R184(DomRegistry registry)
        {
            // All four numbers fall back to 0, unlike DOMPoint, where w falls back to 1. Also
            // registered under the alias SVGRect.
            registry.Type<DomRect>("DOMRect").Inherits<DomRectReadOnly>().Alias("SVGRect").Constructor(a =>
                new DomRect(a.Get<Double>(0, 0), a.Get<Double>(1, 0), a.Get<Double>(2, 0), a.Get<Double>(3, 0))
            , new DomSignature(0, false, [typeof(Double), typeof(Double), typeof(Double), typeof(Double)])).Static("fromRect", a =>
                DomRect.FromRect(a.Get<DomRectInit>(0, null))
            , new DomSignature(0, false, [typeof(DomRectInit)]));
        }

        private static void R185(DomRegistry registry)
        {
            // Every member has a setter, as in DOMPointInit.
            registry.Type<DomRectInit>("DOMRectInit").Property<Double>("x", t =>
                t.X, (t, v) => t.X = v
            ).Property<Double>("y", t =>
                t.Y, (t, v) => t.Y = v
            ).Property<Double>("width", t =>
                t.Width, (t, v) => t.Width = v
            ).Property<Double>("height", t =>
                t.Height, (t, v) => t.Height = v
            );
        }

        private static void R186(DomRegistry registry)
        {
            // item reads its index without a fallback, matching the 1 in its signature.
            registry.Type<DomRectList>("DOMRectList").Property<Int32>("length", t =>
                t.Length
            ).Method("item", (t, a) =>
                t.Item(a.Get<Int32>(0))
            , new DomSignature(1, false, [typeof(Int32)]));
        }
    }
}
