namespace AngleSharp.Media.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// A list of cues.
/// </summary>
[DomName("TextTrackCueList")]
public interface ITextTrackCueList
{
    /// <summary>
    /// Gets the number of entries.
    /// </summary>
    [DomName("length")]
    Int32 Length { get; }

    /// <summary>
    /// Gets the cue at the given index.
    /// </summary>
    [DomName("item")]
    ITextTrackCue? this[Int32 index] { get; }

    /// <summary>
    /// Returns the cue with the given id.
    /// </summary>
    [DomName("getCueById")]
    ITextTrackCue? GetCueById(String id);
}
