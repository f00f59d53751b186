namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Media.Dom;
using System;

/// <summary>
/// An audio or video element.
/// </summary>
[DomName("HTMLMediaElement")]
public interface IHtmlMediaElement : IHtmlElement
{
    /// <summary>
    /// Gets the buffered.
    /// </summary>
    [DomName("buffered")]
    ITimeRanges? BufferedTime { get; }

    /// <summary>
    /// Gets the seekable.
    /// </summary>
    [DomName("seekable")]
    ITimeRanges? SeekableTime { get; }

    /// <summary>
    /// Gets the played.
    /// </summary>
    [DomName("played")]
    ITimeRanges? PlayedTime { get; }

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
    /// Gets or sets the address of the resource.
    /// </summary>
    [DomName("src")]
    String? Source { get; set; }

    /// <summary>
    /// Gets or sets the CORS setting.
    /// </summary>
    [DomName("crossOrigin")]
    String? CrossOrigin { get; set; }

    /// <summary>
    /// Gets or sets the preload.
    /// </summary>
    [DomName("preload")]
    String? Preload { get; set; }

    /// <summary>
    /// Gets or sets the media group.
    /// </summary>
    [DomName("mediaGroup")]
    String? MediaGroup { get; set; }

    /// <summary>
    /// Gets the network state.
    /// </summary>
    [DomName("networkState")]
    MediaNetworkState NetworkState { get; }

    /// <summary>
    /// Gets the seeking flag.
    /// </summary>
    [DomName("seeking")]
    Boolean IsSeeking { get; }

    /// <summary>
    /// Gets the address of the current resource.
    /// </summary>
    [DomName("currentSrc")]
    String CurrentSource { get; }

    /// <summary>
    /// Gets the error.
    /// </summary>
    [DomName("error")]
    IMediaError? MediaError { get; }

    /// <summary>
    /// Gets the controller.
    /// </summary>
    [DomName("controller")]
    IMediaController? Controller { get; }

    /// <summary>
    /// Gets the ended flag.
    /// </summary>
    [DomName("ended")]
    Boolean IsEnded { get; }

    /// <summary>
    /// Gets or sets the autoplay flag.
    /// </summary>
    [DomName("autoplay")]
    Boolean IsAutoplay { get; set; }

    /// <summary>
    /// Gets or sets the loop count flag.
    /// </summary>
    [DomName("loop")]
    Boolean IsLoop { get; set; }

    /// <summary>
    /// Gets or sets the controls flag.
    /// </summary>
    [DomName("controls")]
    Boolean IsShowingControls { get; set; }

    /// <summary>
    /// Gets or sets the default muted flag.
    /// </summary>
    [DomName("defaultMuted")]
    Boolean IsDefaultMuted { get; set; }

    /// <summary>
    /// Gets the start date.
    /// </summary>
    [DomName("startDate")]
    DateTime StartDate { get; }

    /// <summary>
    /// Gets the audio tracks.
    /// </summary>
    [DomName("audioTracks")]
    [DomSameObject]
    IAudioTrackList? AudioTracks { get; }

    /// <summary>
    /// Gets the video tracks.
    /// </summary>
    [DomName("videoTracks")]
    [DomSameObject]
    IVideoTrackList? VideoTracks { get; }

    /// <summary>
    /// Gets the text tracks.
    /// </summary>
    [DomName("textTracks")]
    [DomSameObject]
    ITextTrackList? TextTracks { get; }

    /// <summary>
    /// Pauses the playback.
    /// </summary>
    [DomName("pause")]
    void Pause();

    /// <summary>
    /// Resets the element and loads the media again.
    /// </summary>
    [DomName("load")]
    void Load();

    /// <summary>
    /// Tells how likely the given type can be played: "", "maybe" or "probably".
    /// </summary>
    [DomName("canPlayType")]
    String CanPlayType(String type);

    /// <summary>
    /// Adds a text track.
    /// </summary>
    [DomName("addTextTrack")]
    ITextTrack AddTextTrack(String kind, String? label = null, String? language = null);
}
