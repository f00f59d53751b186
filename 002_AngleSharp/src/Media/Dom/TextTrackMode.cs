namespace AngleSharp.Media.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The modes of a text track.
/// </summary>
public enum TextTrackMode
{
    /// <summary>
    /// The track is not used.
    /// </summary>
    [DomName("disabled")]
    Disabled = 0,
    /// <summary>
    /// The track is active, but its cues are not shown.
    /// </summary>
    [DomName("hidden")]
    Hidden = 1,
    /// <summary>
    /// The track is active and its cues are shown.
    /// </summary>
    [DomName("showing")]
    Showing = 2,
}
