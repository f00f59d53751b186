namespace AngleSharp.Media.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// The video tracks of a media element.
/// </summary>
[DomName("VideoTrackList")]
public interface IVideoTrackList : IEventTarget
{
    /// <summary>
    /// Gets the number of entries.
    /// </summary>
    [DomName("length")]
    Int32 Length { get; }

    /// <summary>
    /// Gets the selected index.
    /// </summary>
    [DomName("selectedIndex")]
    Int32 SelectedIndex { get; }

    /// <summary>
    /// Gets the track at the given index.
    /// </summary>
    [DomName("item")]
    IVideoTrack? this[Int32 index] { get; }

    /// <summary>
    /// Returns the track with the given id.
    /// </summary>
    [DomName("getTrackById")]
    IVideoTrack? GetTrackById(String id);

    /// <summary>
    /// Fired on the change event.
    /// </summary>
    [DomName("onchange")]
    event DomEventHandler Changed;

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
