/*
 * Exposes the 2D paint rendering context to scripts by registering `IPaintRenderingContext2D` with
 * a `DomRegistry` under the name `PaintRenderingContext2D`. Each method entry pairs a
 * script-visible name with a static lambda and a `DomSignature`. The lambda takes the target
 * context `t` and the argument list `a`, reads arguments by position with `Get<T>`, and forwards
 * them to the matching interface member. Each property entry passes its getter and setter straight
 * through. Several names are registered more than once, each time with a different signature, so
 * one script name can reach several C# overloads.
 */
namespace AngleSharp.Css
{
    using AngleSharp.Css.Dom;
    using AngleSharp.Css.Parser;
    using AngleSharp.Css.Painting;
    using AngleSharp.Css.TypedOm;
    using AngleSharp.Css.Values;
    using AngleSharp.Scripting;
    using System;
    using System.Collections.Generic;

    public static partial class CssDom
    {
        /// <summary>
        /// Adds every member of the paint context to the given registry in a single fluent chain
        /// and returns nothing. The method is private to the partial `CssDom` class, so it only
        /// runs when other `CssDom` code calls it with a registry. The lambdas are declared
        /// `static`, so they capture no state. Every call works only on the `t` and `a` values the
        /// registry passes in.
        /// </summary>
        private static void R35(DomRegistry registry)
        {
            // In each `DomSignature`, the leading number equals the count of arguments read
            // without a fallback. For example, `arc` lists six types but declares 5, because index
            // 5 is read with `false` as its fallback. A call such as `arc(0, 0, 10, 0, 3.14)`
            // therefore draws clockwise. Likewise `fill` declares 0 and falls back to `NonZero`.
            // The flag is true only for `roundRect`, whose radii are gathered by `Rest<Double>`
            // from index 4 onward. `drawImage` has three overloads with 3, 5 and 9 required
            // arguments. Property values such as `globalAlpha` or `lineWidth` reach their setters
            // unchecked.
            registry.Type<IPaintRenderingContext2D>("PaintRenderingContext2D")
                .Method("closePath", static (t, a) => t.ClosePath(), new DomSignature(Array.Empty<Type>()))
                .Method("moveTo", static (t, a) => t.MoveTo(a.Get<Double>(0), a.Get<Double>(1)), new DomSignature(2, false, typeof(Double), typeof(Double)))
                .Method("lineTo", static (t, a) => t.LineTo(a.Get<Double>(0), a.Get<Double>(1)), new DomSignature(2, false, typeof(Double), typeof(Double)))
                .Method("quadraticCurveTo", static (t, a) => t.QuadraticCurveTo(a.Get<Double>(0), a.Get<Double>(1), a.Get<Double>(2), a.Get<Double>(3)), new DomSignature(4, false, typeof(Double), typeof(Double), typeof(Double), typeof(Double)))
                .Method("bezierCurveTo", static (t, a) => t.BezierCurveTo(a.Get<Double>(0), a.Get<Double>(1), a.Get<Double>(2), a.Get<Double>(3), a.Get<Double>(4), a.Get<Double>(5)), new DomSignature(6, false, typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double)))
                .Method("arcTo", static (t, a) => t.ArcTo(a.Get<Double>(0), a.Get<Double>(1), a.Get<Double>(2), a.Get<Double>(3), a.Get<Double>(4)), new DomSignature(5, false, typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double)))
                .Method("rect", static (t, a) => t.Rect(a.Get<Double>(0), a.Get<Double>(1), a.Get<Double>(2), a.Get<Double>(3)), new DomSignature(4, false, typeof(Double), typeof(Double), typeof(Double), typeof(Double)))
                .Method("roundRect", static (t, a) => t.RoundRect(a.Get<Double>(0), a.Get<Double>(1), a.Get<Double>(2), a.Get<Double>(3), Rest<Double>(a, 4)), new DomSignature(4, true, typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double[])))
                .Method("arc", static (t, a) => t.Arc(a.Get<Double>(0), a.Get<Double>(1), a.Get<Double>(2), a.Get<Double>(3), a.Get<Double>(4), a.Get<Boolean>(5, false)), new DomSignature(5, false, typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Boolean)))
                .Method("ellipse", static (t, a) => t.Ellipse(a.Get<Double>(0), a.Get<Double>(1), a.Get<Double>(2), a.Get<Double>(3), a.Get<Double>(4), a.Get<Double>(5), a.Get<Double>(6), a.Get<Boolean>(7, false)), new DomSignature(7, false, typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Boolean)))
                .Property("globalAlpha", static t => t.GlobalAlpha, static (t, v) => t.GlobalAlpha = v)
                .Property("globalCompositeOperation", static t => t.GlobalCompositeOperation, static (t, v) => t.GlobalCompositeOperation = v)
                .Property("imageSmoothingEnabled", static t => t.ImageSmoothingEnabled, static (t, v) => t.ImageSmoothingEnabled = v)
                .Property("imageSmoothingQuality", static t => t.ImageSmoothingQuality, static (t, v) => t.ImageSmoothingQuality = v)
                .Property("strokeStyle", static t => t.StrokeStyle, static (t, v) => t.StrokeStyle = v)
                .Property("fillStyle", static t => t.FillStyle, static (t, v) => t.FillStyle = v)
                .Property("shadowOffsetX", static t => t.ShadowOffsetX, static (t, v) => t.ShadowOffsetX = v)
                .Property("shadowOffsetY", static t => t.ShadowOffsetY, static (t, v) => t.ShadowOffsetY = v)
                .Property("shadowBlur", static t => t.ShadowBlur, static (t, v) => t.ShadowBlur = v)
                .Property("shadowColor", static t => t.ShadowColor, static (t, v) => t.ShadowColor = v)
                .Property("lineWidth", static t => t.LineWidth, static (t, v) => t.LineWidth = v)
                .Property("lineCap", static t => t.LineCap, static (t, v) => t.LineCap = v)
                .Property("lineJoin", static t => t.LineJoin, static (t, v) => t.LineJoin = v)
                .Property("miterLimit", static t => t.MiterLimit, static (t, v) => t.MiterLimit = v)
                .Property("lineDashOffset", static t => t.LineDashOffset, static (t, v) => t.LineDashOffset = v)
                .Method("save", static (t, a) => t.Save(), new DomSignature(Array.Empty<Type>()))
                .Method("restore", static (t, a) => t.Restore(), new DomSignature(Array.Empty<Type>()))
                .Method("reset", static (t, a) => t.Reset(), new DomSignature(Array.Empty<Type>()))
                .Method("scale", static (t, a) => t.Scale(a.Get<Double>(0), a.Get<Double>(1)), new DomSignature(2, false, typeof(Double), typeof(Double)))
                .Method("rotate", static (t, a) => t.Rotate(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
                .Method("translate", static (t, a) => t.Translate(a.Get<Double>(0), a.Get<Double>(1)), new DomSignature(2, false, typeof(Double), typeof(Double)))
                .Method("transform", static (t, a) => t.Transform(a.Get<Double>(0), a.Get<Double>(1), a.Get<Double>(2), a.Get<Double>(3), a.Get<Double>(4), a.Get<Double>(5)), new DomSignature(6, false, typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double)))
                .Method("setTransform", static (t, a) => t.SetTransform(a.Get<Double>(0), a.Get<Double>(1), a.Get<Double>(2), a.Get<Double>(3), a.Get<Double>(4), a.Get<Double>(5)), new DomSignature(6, false, typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double)))
                .Method("resetTransform", static (t, a) => t.ResetTransform(), new DomSignature(Array.Empty<Type>()))
                .Method("createLinearGradient", static (t, a) => t.CreateLinearGradient(a.Get<Double>(0), a.Get<Double>(1), a.Get<Double>(2), a.Get<Double>(3)), new DomSignature(4, false, typeof(Double), typeof(Double), typeof(Double), typeof(Double)))
                .Method("createRadialGradient", static (t, a) => t.CreateRadialGradient(a.Get<Double>(0), a.Get<Double>(1), a.Get<Double>(2), a.Get<Double>(3), a.Get<Double>(4), a.Get<Double>(5)), new DomSignature(6, false, typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double)))
                .Method("createConicGradient", static (t, a) => t.CreateConicGradient(a.Get<Double>(0), a.Get<Double>(1), a.Get<Double>(2)), new DomSignature(3, false, typeof(Double), typeof(Double), typeof(Double)))
                .Method("createPattern", static (t, a) => t.CreatePattern(a.Get<CssImageValue>(0), a.Get<String>(1)), new DomSignature(2, false, typeof(CssImageValue), typeof(String)))
                .Method("clearRect", static (t, a) => t.ClearRect(a.Get<Double>(0), a.Get<Double>(1), a.Get<Double>(2), a.Get<Double>(3)), new DomSignature(4, false, typeof(Double), typeof(Double), typeof(Double), typeof(Double)))
                .Method("fillRect", static (t, a) => t.FillRect(a.Get<Double>(0), a.Get<Double>(1), a.Get<Double>(2), a.Get<Double>(3)), new DomSignature(4, false, typeof(Double), typeof(Double), typeof(Double), typeof(Double)))
                .Method("strokeRect", static (t, a) => t.StrokeRect(a.Get<Double>(0), a.Get<Double>(1), a.Get<Double>(2), a.Get<Double>(3)), new DomSignature(4, false, typeof(Double), typeof(Double), typeof(Double), typeof(Double)))
                .Method("beginPath", static (t, a) => t.BeginPath(), new DomSignature(Array.Empty<Type>()))
                .Method("fill", static (t, a) => t.Fill(a.Get<CanvasFillRule>(0, CanvasFillRule.NonZero)), new DomSignature(0, false, typeof(CanvasFillRule)))
                .Method("fill", static (t, a) => t.Fill(a.Get<Path2D>(0), a.Get<CanvasFillRule>(1, CanvasFillRule.NonZero)), new DomSignature(1, false, typeof(Path2D), typeof(CanvasFillRule)))
                .Method("stroke", static (t, a) => t.Stroke(), new DomSignature(Array.Empty<Type>()))
                .Method("stroke", static (t, a) => t.Stroke(a.Get<Path2D>(0)), new DomSignature(1, false, typeof(Path2D)))
                .Method("clip", static (t, a) => t.Clip(a.Get<CanvasFillRule>(0, CanvasFillRule.NonZero)), new DomSignature(0, false, typeof(CanvasFillRule)))
                .Method("clip", static (t, a) => t.Clip(a.Get<Path2D>(0), a.Get<CanvasFillRule>(1, CanvasFillRule.NonZero)), new DomSignature(1, false, typeof(Path2D), typeof(CanvasFillRule)))
                .Method("isPointInPath", static (t, a) => t.IsPointInPath(a.Get<Double>(0), a.Get<Double>(1), a.Get<CanvasFillRule>(2, CanvasFillRule.NonZero)), new DomSignature(2, false, typeof(Double), typeof(Double), typeof(CanvasFillRule)))
                .Method("isPointInPath", static (t, a) => t.IsPointInPath(a.Get<Path2D>(0), a.Get<Double>(1), a.Get<Double>(2), a.Get<CanvasFillRule>(3, CanvasFillRule.NonZero)), new DomSignature(3, false, typeof(Path2D), typeof(Double), typeof(Double), typeof(CanvasFillRule)))
                .Method("isPointInStroke", static (t, a) => t.IsPointInStroke(a.Get<Double>(0), a.Get<Double>(1)), new DomSignature(2, false, typeof(Double), typeof(Double)))
                .Method("isPointInStroke", static (t, a) => t.IsPointInStroke(a.Get<Path2D>(0), a.Get<Double>(1), a.Get<Double>(2)), new DomSignature(3, false, typeof(Path2D), typeof(Double), typeof(Double)))
                .Method("drawImage", static (t, a) => t.DrawImage(a.Get<CssImageValue>(0), a.Get<Double>(1), a.Get<Double>(2)), new DomSignature(3, false, typeof(CssImageValue), typeof(Double), typeof(Double)))
                .Method("drawImage", static (t, a) => t.DrawImage(a.Get<CssImageValue>(0), a.Get<Double>(1), a.Get<Double>(2), a.Get<Double>(3), a.Get<Double>(4)), new DomSignature(5, false, typeof(CssImageValue), typeof(Double), typeof(Double), typeof(Double), typeof(Double)))
                .Method("drawImage", static (t, a) => t.DrawImage(a.Get<CssImageValue>(0), a.Get<Double>(1), a.Get<Double>(2), a.Get<Double>(3), a.Get<Double>(4), a.Get<Double>(5), a.Get<Double>(6), a.Get<Double>(7), a.Get<Double>(8)), new DomSignature(9, false, typeof(CssImageValue), typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double)))
                .Method("setLineDash", static (t, a) => t.SetLineDash(a.Get<IEnumerable<Double>>(0)), new DomSignature(1, false, typeof(IEnumerable<Double>)))
                .Method("getLineDash", static (t, a) => t.GetLineDash(), new DomSignature(Array.Empty<Type>()))
            ;
        }
    }
}
