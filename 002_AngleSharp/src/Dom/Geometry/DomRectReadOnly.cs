namespace AngleSharp.Dom.Geometry;

using AngleSharp.Attributes;
using System;
using System.Collections.Generic;

/// <summary>
/// A rectangle given by its origin and size, which scripts cannot change. Width and height may
/// be negative, so the edges take the minimum or maximum of origin and origin plus size.
/// </summary>
[DomName("DOMRectReadOnly")]
public class DomRectReadOnly
{
    /// <summary>
    /// Creates a rectangle from its origin and size.
    /// </summary>
    /// <param name="x">The x coordinate of the origin.</param>
    /// <param name="y">The y coordinate of the origin.</param>
    /// <param name="width">The width.</param>
    /// <param name="height">The height.</param>
    [DomConstructor]
    public DomRectReadOnly(Double x = 0.0, Double y = 0.0, Double width = 0.0, Double height = 0.0)
    {
        X = x;
        Y = y;
        Width = width;
        Height = height;
    }

    /// <summary>
    /// Creates a rectangle from the dictionary; null counts as an empty one.
    /// </summary>
    /// <param name="other">The dictionary, if any.</param>
    /// <returns>The new rectangle.</returns>
    [DomName("fromRect")]
    public static DomRectReadOnly FromRect(DomRectInit? other) =>
        new(other?.X ?? 0.0, other?.Y ?? 0.0, other?.Width ?? 0.0, other?.Height ?? 0.0);

    /// <summary>
    /// Gets the x coordinate of the origin.
    /// </summary>
    [DomName("x")]
    public Double X { get; }

    /// <summary>
    /// Gets the y coordinate of the origin.
    /// </summary>
    [DomName("y")]
    public Double Y { get; }

    /// <summary>
    /// Gets the width.
    /// </summary>
    [DomName("width")]
    public Double Width { get; }

    /// <summary>
    /// Gets the height.
    /// </summary>
    [DomName("height")]
    public Double Height { get; }

    /// <summary>
    /// Gets the smaller of y and y + height.
    /// </summary>
    [DomName("top")]
    public Double Top => Math.Min(Y, Y + Height);

    /// <summary>
    /// Gets the larger of x and x + width.
    /// </summary>
    [DomName("right")]
    public Double Right => Math.Max(X, X + Width);

    /// <summary>
    /// Gets the larger of y and y + height.
    /// </summary>
    [DomName("bottom")]
    public Double Bottom => Math.Max(Y, Y + Height);

    /// <summary>
    /// Gets the smaller of x and x + width.
    /// </summary>
    [DomName("left")]
    public Double Left => Math.Min(X, X + Width);

    /// <summary>
    /// Gets the members x, y, width, height, top, right, bottom and left as a plain object.
    /// </summary>
    /// <returns>The member names with their values.</returns>
    [DomName("toJSON")]
    public IDictionary<String, Object?> ToJson() => new Dictionary<String, Object?>
    {
        ["x"] = X,
        ["y"] = Y,
        ["width"] = Width,
        ["height"] = Height,
        ["top"] = Top,
        ["right"] = Right,
        ["bottom"] = Bottom,
        ["left"] = Left,
    };
}
