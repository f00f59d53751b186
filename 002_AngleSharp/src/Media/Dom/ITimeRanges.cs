namespace AngleSharp.Media.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// A list of time ranges of a media.
/// </summary>
[DomName("TimeRanges")]
public interface ITimeRanges
{
    /// <summary>
    /// Gets the number of entries.
    /// </summary>
    [DomName("length")]
    Int32 Length { get; }

    /// <summary>
    /// Returns the start of the range at the given index.
    /// </summary>
    [DomName("start")]
    Double Start(Int32 index);

    /// <summary>
    /// Returns the end of the range at the given index.
    /// </summary>
    [DomName("end")]
    Double End(Int32 index);
}
