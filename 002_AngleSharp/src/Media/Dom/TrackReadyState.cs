namespace AngleSharp.Media.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The loading states of a text track.
/// </summary>
public enum TrackReadyState
{
    /// <summary>
    /// Loading has not started.
    /// </summary>
    [DomName("NONE")]
    None = 0,
    /// <summary>
    /// The track is loading.
    /// </summary>
    [DomName("LOADING")]
    Loading = 1,
    /// <summary>
    /// The track is loaded.
    /// </summary>
    [DomName("LOADED")]
    Loaded = 2,
    /// <summary>
    /// The track failed to load.
    /// </summary>
    [DomName("ERROR")]
    Error = 3,
}
