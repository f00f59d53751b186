namespace AngleSharp.Media.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// The text tracks of a media element.
/// </summary>
[DomName("TextTrackList")]
public interface ITextTrackList : IEventTarget
{
    /// <summary>
    /// Gets the number of entries.
    /// </summary>
    [DomName("length")]
    Int32 Length { get; }

    /// <summary>
    /// Gets the track at the given index.
    /// </summary>
    [DomName("item")]
    ITextTrack? this[Int32 index] { get; }

    /// <summary>
    /// Fired on the addtrack event.
    /// </summary>
    [DomName("onaddtrack")]
    event DomEventHandler TrackAdded;

    /// <summary>
    /// Fired on the removetrack event.
    /// </summary>
    [DomName("onremovetrack")]
    event DomEventHandler TrackRemoved;
}
