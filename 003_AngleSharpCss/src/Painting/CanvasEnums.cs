namespace AngleSharp.Css.Painting;

/// <summary>
/// The rule that decides which points lie inside a path.
/// </summary>
public enum CanvasFillRule
{
    /// <summary>
    /// Inside when the winding number is not zero.
    /// </summary>
    NonZero,
    /// <summary>
    /// Inside when a ray crosses the path an odd number of times.
    /// </summary>
    EvenOdd,
}

/// <summary>
/// The shape of the ends of lines.
/// </summary>
public enum CanvasLineCap
{
    /// <summary>
    /// Flat at the end point.
    /// </summary>
    Butt,
    /// <summary>
    /// A half circle beyond the end point.
    /// </summary>
    Round,
    /// <summary>
    /// A half square beyond the end point.
    /// </summary>
    Square,
}

/// <summary>
/// The shape where two lines meet.
/// </summary>
public enum CanvasLineJoin
{
    /// <summary>
    /// A rounded corner.
    /// </summary>
    Round,
    /// <summary>
    /// A cut corner.
    /// </summary>
    Bevel,
    /// <summary>
    /// A sharp corner, up to the miter limit.
    /// </summary>
    Miter,
}

/// <summary>
/// The quality of image smoothing.
/// </summary>
public enum ImageSmoothingQuality
{
    /// <summary>
    /// Low quality.
    /// </summary>
    Low,
    /// <summary>
    /// Medium quality.
    /// </summary>
    Medium,
    /// <summary>
    /// High quality.
    /// </summary>
    High,
}

/// <summary>
/// The kind of a canvas gradient.
/// </summary>
public enum CanvasGradientKind
{
    /// <summary>
    /// Along a line between two points.
    /// </summary>
    Linear,
    /// <summary>
    /// Between two circles.
    /// </summary>
    Radial,
    /// <summary>
    /// Around a point.
    /// </summary>
    Conic,
}
