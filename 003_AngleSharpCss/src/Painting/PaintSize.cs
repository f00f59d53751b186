/*
 * Holds the width and height that a paint image is drawn at, checked at construction.
 */
namespace AngleSharp.Css.Painting;

using AngleSharp.Attributes;
using System;

/// <summary>
/// Describes the paint image size.
/// </summary>
[DomName("PaintSize")]
public sealed class PaintSize
{
    /// <summary>
    /// Each dimension must be finite and at least zero. Zero is allowed; NaN, infinities and
    /// negatives throw.
    /// </summary>
    public PaintSize(Double width, Double height)
    {
        if (Double.IsNaN(width) || Double.IsInfinity(width) || width < 0.0)
        {
            throw new ArgumentOutOfRangeException(nameof(width));
        }

        if (Double.IsNaN(height) || Double.IsInfinity(height) || height < 0.0)
        {
            throw new ArgumentOutOfRangeException(nameof(height));
        }

        Width = width;
        Height = height;
    }

    [DomName("width")]
    public Double Width { get; }

    [DomName("height")]
    public Double Height { get; }
}
