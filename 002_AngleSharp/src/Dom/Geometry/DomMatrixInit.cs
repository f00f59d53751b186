namespace AngleSharp.Dom.Geometry;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The DOMMatrixInit dictionary: the 2D members plus the ones of a 3D matrix and is2D. A
/// missing member is null.
/// </summary>
[DomName("DOMMatrixInit")]
public sealed class DomMatrixInit : DomMatrix2DInit
{
    /// <summary>
    /// Gets or sets the m13 member; null if missing.
    /// </summary>
    [DomName("m13")]
    public Double? M13 { get; set; }

    /// <summary>
    /// Gets or sets the m14 member; null if missing.
    /// </summary>
    [DomName("m14")]
    public Double? M14 { get; set; }

    /// <summary>
    /// Gets or sets the m23 member; null if missing.
    /// </summary>
    [DomName("m23")]
    public Double? M23 { get; set; }

    /// <summary>
    /// Gets or sets the m24 member; null if missing.
    /// </summary>
    [DomName("m24")]
    public Double? M24 { get; set; }

    /// <summary>
    /// Gets or sets the m31 member; null if missing.
    /// </summary>
    [DomName("m31")]
    public Double? M31 { get; set; }

    /// <summary>
    /// Gets or sets the m32 member; null if missing.
    /// </summary>
    [DomName("m32")]
    public Double? M32 { get; set; }

    /// <summary>
    /// Gets or sets the m33 member; null if missing.
    /// </summary>
    [DomName("m33")]
    public Double? M33 { get; set; }

    /// <summary>
    /// Gets or sets the m34 member; null if missing.
    /// </summary>
    [DomName("m34")]
    public Double? M34 { get; set; }

    /// <summary>
    /// Gets or sets the m43 member; null if missing.
    /// </summary>
    [DomName("m43")]
    public Double? M43 { get; set; }

    /// <summary>
    /// Gets or sets the m44 member; null if missing.
    /// </summary>
    [DomName("m44")]
    public Double? M44 { get; set; }

    /// <summary>
    /// Gets or sets whether the matrix is 2D; null if missing, then the other members decide.
    /// </summary>
    [DomName("is2D")]
    public Boolean? Is2D { get; set; }
}
