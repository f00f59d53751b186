/*
 * Checks a recording canvas context: path building, hit tests under fill rules and transforms,
 * colour normalization and gradients. Path2D records named commands that the context can hit-test
 * against. The context logs each drawing and state call, so tests can check the order of calls as
 * a joined string. Invalid input either throws a DomException with a specific code or is ignored
 * without changing any state.
 */
namespace AngleSharp.Css.Tests;

using AngleSharp.Css.Painting;
using AngleSharp.Dom;
using System;
using System.Linq;
using Xunit;

public class PaintingTests
{
    /// <summary>
    /// Every test uses a 100×50 recording context.
    /// </summary>
    private static RecordingPaintRenderingContext2D Context() => new(new PaintSize(100, 50));

    /// <summary>
    /// Joins the recorded commands in call order for string comparisons.
    /// </summary>
    private static String Log(RecordingPaintRenderingContext2D context) => String.Join("; ", context.Commands);

    [Fact]
    public void PathsAreRecordedAndHitTested()
    {
        var path = new Path2D();
        path.MoveTo(0, 0);
        path.LineTo(10, 0);
        path.QuadraticCurveTo(15, 5, 10, 10);
        path.BezierCurveTo(8, 12, 2, 12, 0, 10);
        path.ClosePath();
        path.Rect(20, 0, 10, 10);
        path.RoundRect(40, 0, 10, 10, 2);
        path.Arc(70, 5, 5, 0, Math.PI * 2);
        path.Ellipse(90, 5, 8, 4, 0, 0, Math.PI * 2);
        path.MoveTo(0, 30);
        path.ArcTo(10, 30, 10, 40, 5);

        Assert.Equal(["moveTo", "lineTo", "quadraticCurveTo", "bezierCurveTo", "closePath", "rect", "roundRect", "arc", "ellipse", "moveTo", "arcTo"], path.Commands.Select(m => m.Name));
        var context = Context();
        // The points fall inside, in turn, the closed curved shape, the rect spanning 20–30, the
        // circle centred at 70, and the ellipse centred at 90 with radius 8.
        Assert.True(context.IsPointInPath(path, 5, 5));
        Assert.True(context.IsPointInPath(path, 25, 5));
        Assert.True(context.IsPointInPath(path, 70, 5));
        Assert.True(context.IsPointInPath(path, 95, 5));
        // 35 lies in the gap between the rect that ends at 30 and the round rect that starts at
        // 40.
        Assert.False(context.IsPointInPath(path, 35, 5));
        // (40.2, 0.2) lies in the corner that the round rect's radius of 2 cuts off.
        Assert.False(context.IsPointInPath(path, 40.2, 0.2));
        // (5, 0) lies on the first lineTo edge, while (5, 5) is inside the fill but away from
        // every edge.
        Assert.True(context.IsPointInStroke(path, 5, 0));
        Assert.False(context.IsPointInStroke(path, 5, 5));

        // The copy does not see commands added to the source path later, until AddPath merges them
        // in as a single addPath command.
        var copy = new Path2D(path);
        path.Rect(0, 40, 5, 5);
        Assert.False(context.IsPointInPath(copy, 2, 42));
        copy.AddPath(path);
        Assert.True(context.IsPointInPath(copy, 2, 42));
        Assert.Equal("addPath", copy.Commands[^1].Name);
    }

    [Fact]
    public void PathDataBuildsThePathUpToTheFirstError()
    {
        // The arc runs from (0,10) to (20,10) with radius 10 and bulges up to y=0, so (10,2) is
        // inside it. The lines then close a rectangle down to y=20, which contains (10,15). (1,1)
        // lies outside the arc near the corner.
        var path = new Path2D("M0 10 a10 10 0 0 1 20 0 v10 h-20 z");
        var context = Context();
        Assert.True(context.IsPointInPath(path, 10, 2));
        Assert.True(context.IsPointInPath(path, 10, 15));
        Assert.False(context.IsPointInPath(path, 1, 1));

        // "x20" is not a number, so parsing stops there. The commands before it are kept, and the
        // Z after it is never applied.
        Assert.Equal("Path2D(moveTo(0, 0), lineTo(20, 0))", new Path2D("M0 0 L20 0 L20 x20 Z").ToString());
    }

    [Fact]
    public void FillRulesDecideForOverlappingSubpaths()
    {
        var path = new Path2D();
        path.Rect(0, 0, 20, 20);
        path.Rect(5, 5, 10, 10);
        var context = Context();

        // Both rects wind the same way, so (10,10) has a winding count of 2. NonZero fills it, but
        // the even crossing count makes it a hole under EvenOdd. (2,2) lies only in the outer
        // rect.
        Assert.True(context.IsPointInPath(path, 10, 10, CanvasFillRule.NonZero));
        Assert.False(context.IsPointInPath(path, 10, 10, CanvasFillRule.EvenOdd));
        Assert.True(context.IsPointInPath(path, 2, 2, CanvasFillRule.EvenOdd));
    }

    [Fact]
    public void TransformsSaveAndRestore()
    {
        var context = Context();
        context.Save();
        context.Translate(10, 10);
        context.Scale(2, 2);
        context.Rect(0, 0, 5, 5);
        // Translate then scale maps the rect 0–5 onto 10–20, so (19,19) is inside and (4,4) is
        // not.
        Assert.True(context.IsPointInPath(19, 19));
        Assert.False(context.IsPointInPath(4, 4));

        var path = new Path2D();
        path.Rect(0, 0, 5, 5);
        // A Path2D is tested under the context's current transform as well. Its right edge maps to
        // x=20, which puts (20,15) on the stroke.
        Assert.True(context.IsPointInPath(path, 19, 19));
        Assert.True(context.IsPointInStroke(path, 20, 15));
        // The first Restore brings back the identity transform. The second has no matching Save
        // and is not recorded, which the Single check confirms.
        context.Restore();
        Assert.False(context.IsPointInPath(path, 19, 19));
        context.Restore();

        context.SetTransform(1, 0, 0, 1, 50, 0);
        // Translating by 50 and then rotating 90° maps (x, y) to (50 − y, x), so the rect covers x
        // 40–50 and y 0–10, which contains (45,5).
        context.Rotate(Math.PI / 2);
        context.BeginPath();
        context.Rect(0, 0, 10, 10);
        Assert.True(context.IsPointInPath(45, 5));
        context.ResetTransform();

        Assert.StartsWith("save(); translate(10, 10); scale(2, 2); rect(", Log(context));
        Assert.Single(context.Commands, m => m.Name == "restore");
    }

    [Fact]
    public void StylesTakeColoursAndGradients()
    {
        var context = Context();
        Assert.Equal("#000000", context.FillStyle);
        context.FillStyle = "red";
        // Style setters store colours in normalized form, and an unparsable value is ignored, so
        // the style stays red.
        Assert.Equal("#ff0000", context.FillStyle);
        context.StrokeStyle = "rgb(0 128 255 / 50%)";
        Assert.Equal("rgba(0, 128, 255, 0.5)", context.StrokeStyle);
        context.FillStyle = "no colour";
        Assert.Equal("#ff0000", context.FillStyle);
        context.ShadowColor = "hsl(120, 100%, 25%)";
        // hsl(120, 100%, 25%) becomes rgb(0, 128, 0), which is #008000.
        Assert.Equal("#008000", context.ShadowColor);

        var gradient = context.CreateLinearGradient(0, 0, 100, 0);
        gradient.AddColorStop(0, "#0f0");
        gradient.AddColorStop(1, "rgba(0, 0, 255, 0.25)");
        context.FillStyle = gradient;
        Assert.Same(gradient, context.FillStyle);
        Assert.Equal([new(0, "#00ff00"), new(1, "rgba(0, 0, 255, 0.25)")], gradient.Stops);
        Assert.Equal(CanvasGradientKind.Linear, gradient.Kind);
        context.FillRect(0, 0, 10, 10);

        Assert.Equal("fillStyle(\"#ff0000\"); strokeStyle(\"rgba(0, 128, 255, 0.5)\"); shadowColor(\"#008000\"); fillStyle(CanvasGradient(linear, [0 #00ff00, 1 rgba(0, 0, 255, 0.25)])); fillRect(0, 0, 10, 10)", Log(context));
        // Stop offsets outside 0–1 raise IndexSize, and unparsable colours raise Syntax.
        Assert.Equal(DomError.IndexSize, Assert.Throws<DomException>(() => gradient.AddColorStop(1.5, "red")).Code);
        Assert.Equal(DomError.Syntax, Assert.Throws<DomException>(() => gradient.AddColorStop(0.5, "nope")).Code);
    }

    /// <summary>
    /// Colours are written as #rrggbb when fully opaque and as rgba() otherwise, with alpha rounded
    /// to three places, so 0x80 gives 128/255 = 0.502. 50% of 255 rounds to 128, shown as 80.
    /// Malformed input yields null, including input that mixes space and comma separators.
    /// </summary>
    [Theory]
    [InlineData("#abc", "#aabbcc")]
    [InlineData("#11223380", "rgba(17, 34, 51, 0.502)")]
    [InlineData(" RebeccaPurple ", "#663399")]
    [InlineData("transparent", "rgba(0, 0, 0, 0)")]
    [InlineData("rgba(255, 0, 0, 1)", "#ff0000")]
    [InlineData("rgb(100%, 0%, 50%)", "#ff0080")]
    [InlineData("hsla(0.5turn, 100%, 50%, 0.5)", "rgba(0, 255, 255, 0.5)")]
    [InlineData("#12", null)]
    [InlineData("rgb(1, 2)", null)]
    [InlineData("rgb(1 2 3, 4)", null)]
    [InlineData("bluish", null)]
    public void ColoursNormalize(String text, String? normalized)
    {
        Assert.Equal(normalized, CanvasColor.Normalize(text));
    }

    [Fact]
    public void NegativeRadiiAreIndexSizeErrors()
    {
        var path = new Path2D();
        // Negative radii throw IndexSize, both in paths and in radial gradients.
        Assert.Equal(DomError.IndexSize, Assert.Throws<DomException>(() => path.Arc(0, 0, -1, 0, 1)).Code);
        Assert.Equal(DomError.IndexSize, Assert.Throws<DomException>(() => path.ArcTo(0, 0, 1, 1, -1)).Code);
        Assert.Equal(DomError.IndexSize, Assert.Throws<DomException>(() => path.Ellipse(0, 0, 1, -1, 0, 0, 1)).Code);
        Assert.Throws<DomException>(() => Context().CreateRadialGradient(0, 0, -1, 0, 0, 1));
        // A non-finite coordinate is ignored, so no command is recorded.
        path.MoveTo(Double.NaN, 0);
        Assert.Empty(path.Commands);
    }
}
