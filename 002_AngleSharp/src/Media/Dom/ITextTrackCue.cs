namespace AngleSharp.Media.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// A cue of a text track.
/// </summary>
[DomName("TextTrackCue")]
public interface ITextTrackCue : IEventTarget
{
    /// <summary>
    /// Gets or sets the ID.
    /// </summary>
    [DomName("id")]
    String Id { get; set; }

    /// <summary>
    /// Gets the track.
    /// </summary>
    [DomName("track")]
    ITextTrack? Track { get; }

    /// <summary>
    /// Gets or sets the start time.
    /// </summary>
    [DomName("startTime")]
    Double StartTime { get; set; }

    /// <summary>
    /// Gets or sets the end time.
    /// </summary>
    [DomName("endTime")]
    Double EndTime { get; set; }

    /// <summary>
    /// Gets or sets the pause on exit flag.
    /// </summary>
    [DomName("pauseOnExit")]
    Boolean IsPausedOnExit { get; set; }

    /// <summary>
    /// Gets or sets the vertical.
    /// </summary>
    [DomName("vertical")]
    String Vertical { get; set; }

    /// <summary>
    /// Gets or sets the snap to lines flag.
    /// </summary>
    [DomName("snapToLines")]
    Boolean IsSnappedToLines { get; set; }

    /// <summary>
    /// Gets or sets the line.
    /// </summary>
    [DomName("line")]
    Int32 Line { get; set; }

    /// <summary>
    /// Gets or sets the position.
    /// </summary>
    [DomName("position")]
    Int32 Position { get; set; }

    /// <summary>
    /// Gets or sets the size.
    /// </summary>
    [DomName("size")]
    Int32 Size { get; set; }

    /// <summary>
    /// Gets or sets the align.
    /// </summary>
    [DomName("align")]
    String Alignment { get; set; }

    /// <summary>
    /// Gets or sets the text.
    /// </summary>
    [DomName("text")]
    String Text { get; set; }

    /// <summary>
    /// Gets or sets the onenter.
    /// </summary>
    [DomName("onenter")]
    DomEventHandler? Entered { get; set; }

    /// <summary>
    /// Gets or sets the onexit.
    /// </summary>
    [DomName("onexit")]
    DomEventHandler? Exited { get; set; }

    /// <summary>
    /// Returns the text of the cue as HTML.
    /// </summary>
    [DomName("getCueAsHTML")]
    IDocumentFragment AsHtml();
}
