namespace AngleSharp.Media.Dom;

using AngleSharp.Attributes;

/// <summary>
/// How much of a media is available.
/// </summary>
public enum MediaReadyState
{
    /// <summary>
    /// Nothing is known about the media.
    /// </summary>
    [DomName("HAVE_NOTHING")]
    Nothing = 0,
    /// <summary>
    /// The duration and dimensions are known.
    /// </summary>
    [DomName("HAVE_METADATA")]
    Metadata = 1,
    /// <summary>
    /// The data for the current position is there.
    /// </summary>
    [DomName("HAVE_CURRENT_DATA")]
    CurrentData = 2,
    /// <summary>
    /// Data beyond the current position is there.
    /// </summary>
    [DomName("HAVE_FUTURE_DATA")]
    FutureData = 3,
    /// <summary>
    /// Enough data is there to play to the end.
    /// </summary>
    [DomName("HAVE_ENOUGH_DATA")]
    EnoughData = 4,
}
