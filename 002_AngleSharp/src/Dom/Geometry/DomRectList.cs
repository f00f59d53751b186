namespace AngleSharp.Dom.Geometry;

using AngleSharp.Attributes;
using System;
using System.Collections.Generic;

/// <summary>
/// A fixed list of rectangles, such as the client rectangles of an element.
/// </summary>
[DomName("DOMRectList")]
public sealed class DomRectList
{
    readonly DomRect[] _rects;

    /// <summary>
    /// Creates a list holding the given rectangles in their order.
    /// </summary>
    /// <param name="rects">The rectangles.</param>
    public DomRectList(IEnumerable<DomRect> rects)
    {
        _rects = [.. rects];
    }

    /// <summary>
    /// Gets the number of rectangles.
    /// </summary>
    [DomName("length")]
    public Int32 Length => _rects.Length;

    /// <summary>
    /// Gets the rectangle at the given position.
    /// </summary>
    /// <param name="index">The zero-based position.</param>
    /// <returns>The rectangle, or null if the position is out of range.</returns>
    [DomName("item")]
    public DomRect? Item(Int32 index) =>
        index >= 0 && index < _rects.Length ? _rects[index] : null;
}
