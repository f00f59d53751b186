// Stand-ins: this project holds no media engine (no loading, decoding or playback of media); these
// members throw NotSupportedException.
namespace AngleSharp.Html.Dom;

using AngleSharp.Media.Dom;
using System;

abstract partial class HtmlMediaElement
{
    /// <summary>
    /// Every member here throws NotSupportedException on any access, so no property yields even a
    /// default value. Code that probes media state must catch the exception.
    /// </summary>
    public ITimeRanges? BufferedTime => throw new NotSupportedException("No media engine is available.");
    public ITimeRanges? SeekableTime => throw new NotSupportedException("No media engine is available.");
    public ITimeRanges? PlayedTime => throw new NotSupportedException("No media engine is available.");
    /// <summary>
    /// Numeric state such as Duration throws as well, so no timing arithmetic can read it.
    /// </summary>
    public Double Duration => throw new NotSupportedException("No media engine is available.");
    public Boolean IsPaused => throw new NotSupportedException("No media engine is available.");
    public MediaReadyState ReadyState => throw new NotSupportedException("No media engine is available.");
    public MediaControllerPlaybackState PlaybackState => throw new NotSupportedException("No media engine is available.");
    public MediaNetworkState NetworkState => throw new NotSupportedException("No media engine is available.");
    public Boolean IsSeeking => throw new NotSupportedException("No media engine is available.");
    public String CurrentSource => throw new NotSupportedException("No media engine is available.");
    public IMediaError? MediaError => throw new NotSupportedException("No media engine is available.");
    /// <summary>
    /// Controller and the track lists throw too, so no related objects can be reached through this
    /// element.
    /// </summary>
    public IMediaController? Controller => throw new NotSupportedException("No media engine is available.");
    public Boolean IsEnded => throw new NotSupportedException("No media engine is available.");
    public DateTime StartDate => throw new NotSupportedException("No media engine is available.");
    public IAudioTrackList? AudioTracks => throw new NotSupportedException("No media engine is available.");
    public IVideoTrackList? VideoTracks => throw new NotSupportedException("No media engine is available.");
    public ITextTrackList? TextTracks => throw new NotSupportedException("No media engine is available.");
    /// <summary>
    /// Both accessors of these settable properties throw, so assigning a time, rate, volume or
    /// muted state fails and no value is kept.
    /// </summary>
    public Double CurrentTime { get => throw new NotSupportedException("No media engine is available."); set => throw new NotSupportedException("No media engine is available."); }
    public Double DefaultPlaybackRate { get => throw new NotSupportedException("No media engine is available."); set => throw new NotSupportedException("No media engine is available."); }
    public Double PlaybackRate { get => throw new NotSupportedException("No media engine is available."); set => throw new NotSupportedException("No media engine is available."); }
    public Double Volume { get => throw new NotSupportedException("No media engine is available."); set => throw new NotSupportedException("No media engine is available."); }
    public Boolean IsMuted { get => throw new NotSupportedException("No media engine is available."); set => throw new NotSupportedException("No media engine is available."); }
    /// <summary>
    /// Pause and Load throw when called. PlayAsync in HtmlMediaElementExtensions returns a failed
    /// task instead, so the two fail differently: here at the call, there on await.
    /// </summary>
    public void Pause() => throw new NotSupportedException("No media engine is available.");
    public void Load() => throw new NotSupportedException("No media engine is available.");
    /// <summary>
    /// Throws for every type string without looking at it.
    /// </summary>
    public String CanPlayType(String type) => throw new NotSupportedException("No media engine is available.");
    /// <summary>
    /// Throws before using any argument, so no track is created, and none can be read back through
    /// TextTracks either.
    /// </summary>
    public ITextTrack AddTextTrack(String kind, String? label = null, String? language = null) => throw new NotSupportedException("No media engine is available.");
}
