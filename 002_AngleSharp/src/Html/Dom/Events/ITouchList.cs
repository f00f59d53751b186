namespace AngleSharp.Html.Dom.Events;

using AngleSharp.Attributes;
using System;

/// <summary>
/// A list of touch points.
/// </summary>
[DomName("TouchList")]
public interface ITouchList
{
    /// <summary>
    /// Gets the number of entries.
    /// </summary>
    [DomName("length")]
    Int32 Length { get; }

    /// <summary>
    /// Gets the touch point at the given index.
    /// </summary>
    [DomName("item")]
    ITouchPoint? this[Int32 index] { get; }
}
