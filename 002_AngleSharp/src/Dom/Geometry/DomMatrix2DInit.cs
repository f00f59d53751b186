namespace AngleSharp.Dom.Geometry;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The DOMMatrix2DInit dictionary. Each of a..f is an alias of one of m11, m12, m21, m22, m41
/// and m42; a missing member is null, and both of a pair may be given only with the same value.
/// </summary>
[DomName("DOMMatrix2DInit")]
public class DomMatrix2DInit
{
    /// <summary>
    /// Gets or sets the a member, an alias of m11; null if missing.
    /// </summary>
    [DomName("a")]
    public Double? A { get; set; }

    /// <summary>
    /// Gets or sets the b member, an alias of m12; null if missing.
    /// </summary>
    [DomName("b")]
    public Double? B { get; set; }

    /// <summary>
    /// Gets or sets the c member, an alias of m21; null if missing.
    /// </summary>
    [DomName("c")]
    public Double? C { get; set; }

    /// <summary>
    /// Gets or sets the d member, an alias of m22; null if missing.
    /// </summary>
    [DomName("d")]
    public Double? D { get; set; }

    /// <summary>
    /// Gets or sets the e member, an alias of m41; null if missing.
    /// </summary>
    [DomName("e")]
    public Double? E { get; set; }

    /// <summary>
    /// Gets or sets the f member, an alias of m42; null if missing.
    /// </summary>
    [DomName("f")]
    public Double? F { get; set; }

    /// <summary>
    /// Gets or sets the m11 member; null if missing.
    /// </summary>
    [DomName("m11")]
    public Double? M11 { get; set; }

    /// <summary>
    /// Gets or sets the m12 member; null if missing.
    /// </summary>
    [DomName("m12")]
    public Double? M12 { get; set; }

    /// <summary>
    /// Gets or sets the m21 member; null if missing.
    /// </summary>
    [DomName("m21")]
    public Double? M21 { get; set; }

    /// <summary>
    /// Gets or sets the m22 member; null if missing.
    /// </summary>
    [DomName("m22")]
    public Double? M22 { get; set; }

    /// <summary>
    /// Gets or sets the m41 member; null if missing.
    /// </summary>
    [DomName("m41")]
    public Double? M41 { get; set; }

    /// <summary>
    /// Gets or sets the m42 member; null if missing.
    /// </summary>
    [DomName("m42")]
    public Double? M42 { get; set; }
}
