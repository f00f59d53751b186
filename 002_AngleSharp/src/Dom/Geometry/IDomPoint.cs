namespace AngleSharp.Dom.Geometry;

using System;

/// <summary>
/// A point as the corners of a DOMQuad expose it: its x, y, z and w coordinates.
/// </summary>
public interface IDomPoint
{
    /// <summary>
    /// Gets the x coordinate.
    /// </summary>
    Double X { get; }

    /// <summary>
    /// Gets the y coordinate.
    /// </summary>
    Double Y { get; }

    /// <summary>
    /// Gets the z coordinate.
    /// </summary>
    Double Z { get; }

    /// <summary>
    /// Gets the w (perspective) coordinate.
    /// </summary>
    Double W { get; }
}
