namespace AngleSharp.Media.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// Controls several media elements together.
/// </summary>
[DomName("MediaController")]
public interface IMediaController
{
    /// <summary>
    /// Gets the buffered.
    /// </summary>
    [DomName("buffered")]
    ITimeRanges BufferedTime { get; }

    /// <summary>
    /// Gets the seekable.
    /// </summary>
    [DomName("seekable")]
    ITimeRanges SeekableTime { get; }

    /// <summary>
    /// Gets the played.
    /// </summary>
    [DomName("played")]
    ITimeRanges PlayedTime { get; }

    /// <summary>
    /// Gets the duration.
    /// </summary>
    [DomName("duration")]
    Double Duration { get; }

    /// <summary>
    /// Gets or sets the current time.
    /// </summary>
    [DomName("currentTime")]
    Double CurrentTime { get; set; }

    /// <summary>
    /// Gets or sets the default playback rate.
    /// </summary>
    [DomName("defaultPlaybackRate")]
    Double DefaultPlaybackRate { get; set; }

    /// <summary>
    /// Gets or sets the playback rate.
    /// </summary>
    [DomName("playbackRate")]
    Double PlaybackRate { get; set; }

    /// <summary>
    /// Gets or sets the volume.
    /// </summary>
    [DomName("volume")]
    Double Volume { get; set; }

    /// <summary>
    /// Gets or sets the muted flag.
    /// </summary>
    [DomName("muted")]
    Boolean IsMuted { get; set; }

    /// <summary>
    /// Gets the paused flag.
    /// </summary>
    [DomName("paused")]
    Boolean IsPaused { get; }

    /// <summary>
    /// Gets the ready state.
    /// </summary>
    [DomName("readyState")]
    MediaReadyState ReadyState { get; }

    /// <summary>
    /// Gets the playback state.
    /// </summary>
    [DomName("playbackState")]
    MediaControllerPlaybackState PlaybackState { get; }

    /// <summary>
    /// Pauses all media.
    /// </summary>
    [DomName("pause")]
    void Pause();

    /// <summary>
    /// Fired on the emptied event.
    /// </summary>
    [DomName("onemptied")]
    event DomEventHandler Emptied;

    /// <summary>
    /// Fired on the loadedmetadata event.
    /// </summary>
    [DomName("onloadedmetadata")]
    event DomEventHandler LoadedMetadata;

    /// <summary>
    /// Fired on the loadeddata event.
    /// </summary>
    [DomName("onloadeddata")]
    event DomEventHandler LoadedData;

    /// <summary>
    /// Fired on the canplay event.
    /// </summary>
    [DomName("oncanplay")]
    event DomEventHandler CanPlay;

    /// <summary>
    /// Fired on the canplaythrough event.
    /// </summary>
    [DomName("oncanplaythrough")]
    event DomEventHandler CanPlayThrough;

    /// <summary>
    /// Fired on the ended event.
    /// </summary>
    [DomName("onended")]
    event DomEventHandler Ended;

    /// <summary>
    /// Fired on the waiting event.
    /// </summary>
    [DomName("onwaiting")]
    event DomEventHandler Waiting;

    /// <summary>
    /// Fired on the durationchange event.
    /// </summary>
    [DomName("ondurationchange")]
    event DomEventHandler DurationChanged;

    /// <summary>
    /// Fired on the timeupdate event.
    /// </summary>
    [DomName("ontimeupdate")]
    event DomEventHandler TimeUpdated;

    /// <summary>
    /// Fired on the pause event.
    /// </summary>
    [DomName("onpause")]
    event DomEventHandler Paused;

    /// <summary>
    /// Fired on the play event.
    /// </summary>
    [DomName("onplay")]
    event DomEventHandler Played;

    /// <summary>
    /// Fired on the playing event.
    /// </summary>
    [DomName("onplaying")]
    event DomEventHandler Playing;

    /// <summary>
    /// Fired on the ratechange event.
    /// </summary>
    [DomName("onratechange")]
    event DomEventHandler RateChanged;

    /// <summary>
    /// Fired on the volumechange event.
    /// </summary>
    [DomName("onvolumechange")]
    event DomEventHandler VolumeChanged;
}
