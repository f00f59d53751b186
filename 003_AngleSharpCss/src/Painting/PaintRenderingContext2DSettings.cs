namespace AngleSharp.Css.Painting;

using AngleSharp.Attributes;
using System;

/// <summary>
/// Render context options that can be requested by a paint definition.
/// </summary>
[DomName("PaintRenderingContext2DSettings")]
public sealed class PaintRenderingContext2DSettings
{
    [DomName("alpha")]
    public Boolean Alpha { get; set; } = true;
}
