namespace AngleSharp.Dom.Geometry;

using AngleSharp.Attributes;
using System;
using System.Collections.Generic;

/// <summary>
/// A point in homogeneous coordinates (x, y, z, w) that scripts cannot change.
/// </summary>
[DomName("DOMPointReadOnly")]
public class DomPointReadOnly
{
    /// <summary>
    /// Creates a point from its coordinates.
    /// </summary>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    /// <param name="z">The z coordinate.</param>
    /// <param name="w">The w coordinate.</param>
    [DomConstructor]
    public DomPointReadOnly(Double x = 0.0, Double y = 0.0, Double z = 0.0, Double w = 1.0)
    {
        X = x;
        Y = y;
        Z = z;
        W = w;
    }

    /// <summary>
    /// Creates a point from the dictionary; null counts as an empty one, the origin with w 1.
    /// </summary>
    /// <param name="other">The dictionary, if any.</param>
    /// <returns>The new point.</returns>
    [DomName("fromPoint")]
    public static DomPointReadOnly FromPoint(DomPointInit? other) =>
        new(other?.X ?? 0.0, other?.Y ?? 0.0, other?.Z ?? 0.0, other?.W ?? 1.0);

    /// <summary>
    /// Gets the x coordinate.
    /// </summary>
    [DomName("x")]
    public Double X { get; }

    /// <summary>
    /// Gets the y coordinate.
    /// </summary>
    [DomName("y")]
    public Double Y { get; }

    /// <summary>
    /// Gets the z coordinate.
    /// </summary>
    [DomName("z")]
    public Double Z { get; }

    /// <summary>
    /// Gets the w coordinate.
    /// </summary>
    [DomName("w")]
    public Double W { get; }

    /// <summary>
    /// Transforms the point with the matrix described by the dictionary (null is the
    /// identity).
    /// </summary>
    /// <param name="matrix">The matrix dictionary, if any.</param>
    /// <returns>The transformed point, a new DOMPoint.</returns>
    [DomName("matrixTransform")]
    public DomPoint MatrixTransform(DomMatrixInit? matrix) =>
        DomMatrixReadOnly.FromMatrix(matrix).Transform(X, Y, Z, W);

    /// <summary>
    /// Gets the members x, y, z and w as a plain object.
    /// </summary>
    /// <returns>The member names with their values.</returns>
    [DomName("toJSON")]
    public IDictionary<String, Object?> ToJson() => new Dictionary<String, Object?>
    {
        ["x"] = X,
        ["y"] = Y,
        ["z"] = Z,
        ["w"] = W,
    };
}
