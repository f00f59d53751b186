namespace AngleSharp.Media.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// A text track of a media element.
/// </summary>
[DomName("TextTrack")]
public interface ITextTrack : IEventTarget
{
    /// <summary>
    /// Gets the kind.
    /// </summary>
    [DomName("kind")]
    String Kind { get; }

    /// <summary>
    /// Gets the label.
    /// </summary>
    [DomName("label")]
    String Label { get; }

    /// <summary>
    /// Gets the language.
    /// </summary>
    [DomName("language")]
    String Language { get; }

    /// <summary>
    /// Gets or sets the mode.
    /// </summary>
    [DomName("mode")]
    TextTrackMode Mode { get; set; }

    /// <summary>
    /// Gets the cues.
    /// </summary>
    [DomName("cues")]
    ITextTrackCueList? Cues { get; }

    /// <summary>
    /// Gets the active cues.
    /// </summary>
    [DomName("activeCues")]
    ITextTrackCueList? ActiveCues { get; }

    /// <summary>
    /// Adds the cue to the track.
    /// </summary>
    [DomName("addCue")]
    void Add(ITextTrackCue cue);

    /// <summary>
    /// Removes the cue from the track.
    /// </summary>
    [DomName("removeCue")]
    void Remove(ITextTrackCue cue);

    /// <summary>
    /// Fired on the cuechange event.
    /// </summary>
    [DomName("oncuechange")]
    event DomEventHandler CueChanged;
}
