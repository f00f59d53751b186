namespace AngleSharp.Media.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The playback states of a media controller.
/// </summary>
public enum MediaControllerPlaybackState
{
    /// <summary>
    /// The controller waits for data.
    /// </summary>
    [DomName("waiting")]
    Waiting = 0,
    /// <summary>
    /// The media is playing.
    /// </summary>
    [DomName("playing")]
    Playing = 1,
    /// <summary>
    /// The media has ended.
    /// </summary>
    [DomName("ended")]
    Ended = 2,
}
