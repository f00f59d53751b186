namespace AngleSharp.Css.Painting;

using AngleSharp.Attributes;
using AngleSharp.Css.TypedOm;
using System;
using System.Collections.Generic;

/// <summary>
/// The 2D drawing context that a paint() callback draws on.
/// </summary>
[DomName("PaintRenderingContext2D")]
public interface IPaintRenderingContext2D : ICanvasPath
{
    /// <summary>
    /// Pushes the drawing state on the state stack.
    /// </summary>
    void Save();

    /// <summary>
    /// Pops the drawing state from the state stack, if one was saved.
    /// </summary>
    void Restore();

    /// <summary>
    /// Clears the recording, the path and the state.
    /// </summary>
    void Reset();

    /// <summary>
    /// Scales the current transform.
    /// </summary>
    void Scale(Double x, Double y);

    /// <summary>
    /// Rotates the current transform by the angle in radians.
    /// </summary>
    void Rotate(Double angle);

    /// <summary>
    /// Translates the current transform.
    /// </summary>
    void Translate(Double x, Double y);

    /// <summary>
    /// Multiplies the current transform by the given matrix.
    /// </summary>
    void Transform(Double a, Double b, Double c, Double d, Double e, Double f);

    /// <summary>
    /// Replaces the current transform by the given matrix.
    /// </summary>
    void SetTransform(Double a, Double b, Double c, Double d, Double e, Double f);

    /// <summary>
    /// Replaces the current transform by the identity.
    /// </summary>
    void ResetTransform();

    /// <summary>
    /// Gets or sets the alpha applied to drawing.
    /// </summary>
    Double GlobalAlpha { get; set; }

    /// <summary>
    /// Gets or sets the compositing or blending operation.
    /// </summary>
    String GlobalCompositeOperation { get; set; }

    /// <summary>
    /// Gets or sets whether images are smoothed when scaled.
    /// </summary>
    Boolean ImageSmoothingEnabled { get; set; }

    /// <summary>
    /// Gets or sets the quality of image smoothing.
    /// </summary>
    ImageSmoothingQuality ImageSmoothingQuality { get; set; }

    /// <summary>
    /// Gets or sets the stroke style: a colour string, a gradient or a pattern.
    /// </summary>
    Object StrokeStyle { get; set; }

    /// <summary>
    /// Gets or sets the fill style: a colour string, a gradient or a pattern.
    /// </summary>
    Object FillStyle { get; set; }

    /// <summary>
    /// Creates a linear gradient between two points.
    /// </summary>
    CanvasGradient CreateLinearGradient(Double x0, Double y0, Double x1, Double y1);

    /// <summary>
    /// Creates a radial gradient between two circles.
    /// </summary>
    CanvasGradient CreateRadialGradient(Double x0, Double y0, Double r0, Double x1, Double y1, Double r1);

    /// <summary>
    /// Creates a conic gradient around a point.
    /// </summary>
    CanvasGradient CreateConicGradient(Double startAngle, Double x, Double y);

    /// <summary>
    /// Creates a pattern of an image.
    /// </summary>
    CanvasPattern CreatePattern(CssImageValue image, String repetition);

    /// <summary>
    /// Gets or sets the horizontal shadow offset.
    /// </summary>
    Double ShadowOffsetX { get; set; }

    /// <summary>
    /// Gets or sets the vertical shadow offset.
    /// </summary>
    Double ShadowOffsetY { get; set; }

    /// <summary>
    /// Gets or sets the shadow blur.
    /// </summary>
    Double ShadowBlur { get; set; }

    /// <summary>
    /// Gets or sets the shadow colour.
    /// </summary>
    String ShadowColor { get; set; }

    /// <summary>
    /// Clears the rectangle.
    /// </summary>
    void ClearRect(Double x, Double y, Double w, Double h);

    /// <summary>
    /// Fills the rectangle.
    /// </summary>
    void FillRect(Double x, Double y, Double w, Double h);

    /// <summary>
    /// Strokes the rectangle.
    /// </summary>
    void StrokeRect(Double x, Double y, Double w, Double h);

    /// <summary>
    /// Starts a new, empty path.
    /// </summary>
    void BeginPath();

    /// <summary>
    /// Fills the current path.
    /// </summary>
    void Fill(CanvasFillRule fillRule = CanvasFillRule.NonZero);

    /// <summary>
    /// Fills the given path.
    /// </summary>
    void Fill(Path2D path, CanvasFillRule fillRule = CanvasFillRule.NonZero);

    /// <summary>
    /// Strokes the current path.
    /// </summary>
    void Stroke();

    /// <summary>
    /// Strokes the given path.
    /// </summary>
    void Stroke(Path2D path);

    /// <summary>
    /// Clips to the current path.
    /// </summary>
    void Clip(CanvasFillRule fillRule = CanvasFillRule.NonZero);

    /// <summary>
    /// Clips to the given path.
    /// </summary>
    void Clip(Path2D path, CanvasFillRule fillRule = CanvasFillRule.NonZero);

    /// <summary>
    /// Tests whether the point lies in the current path.
    /// </summary>
    Boolean IsPointInPath(Double x, Double y, CanvasFillRule fillRule = CanvasFillRule.NonZero);

    /// <summary>
    /// Tests whether the point lies in the given path.
    /// </summary>
    Boolean IsPointInPath(Path2D path, Double x, Double y, CanvasFillRule fillRule = CanvasFillRule.NonZero);

    /// <summary>
    /// Tests whether the point lies on the stroke of the current path.
    /// </summary>
    Boolean IsPointInStroke(Double x, Double y);

    /// <summary>
    /// Tests whether the point lies on the stroke of the given path.
    /// </summary>
    Boolean IsPointInStroke(Path2D path, Double x, Double y);

    /// <summary>
    /// Draws the image at the given point.
    /// </summary>
    void DrawImage(CssImageValue image, Double dx, Double dy);

    /// <summary>
    /// Draws the image into the given rectangle.
    /// </summary>
    void DrawImage(CssImageValue image, Double dx, Double dy, Double dw, Double dh);

    /// <summary>
    /// Draws a part of the image into the given rectangle.
    /// </summary>
    void DrawImage(CssImageValue image, Double sx, Double sy, Double sw, Double sh, Double dx, Double dy, Double dw, Double dh);

    /// <summary>
    /// Gets or sets the line width.
    /// </summary>
    Double LineWidth { get; set; }

    /// <summary>
    /// Gets or sets the line cap.
    /// </summary>
    CanvasLineCap LineCap { get; set; }

    /// <summary>
    /// Gets or sets the line join.
    /// </summary>
    CanvasLineJoin LineJoin { get; set; }

    /// <summary>
    /// Gets or sets the miter limit.
    /// </summary>
    Double MiterLimit { get; set; }

    /// <summary>
    /// Gets or sets the offset of the line dash.
    /// </summary>
    Double LineDashOffset { get; set; }

    /// <summary>
    /// Sets the line dash segments.
    /// </summary>
    void SetLineDash(IEnumerable<Double> segments);

    /// <summary>
    /// Gets a copy of the line dash segments.
    /// </summary>
    Double[] GetLineDash();
}

/// <summary>
/// Creates the rendering contexts that paint() draws on: a renderer hands it in as a service of
/// the context, else paint() records on a <see cref="RecordingPaintRenderingContext2D"/>.
/// </summary>
public interface IPaintRenderingContextFactory
{
    /// <summary>
    /// Creates a context of the size, or null to use the recording context.
    /// </summary>
    IPaintRenderingContext2D? Create(PaintSize size, Double devicePixelRatio, PaintRenderingContext2DSettings settings);
}
