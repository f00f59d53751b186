namespace AngleSharp.Media.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The network activity of a media element.
/// </summary>
public enum MediaNetworkState
{
    /// <summary>
    /// The element is not initialized.
    /// </summary>
    [DomName("NETWORK_EMPTY")]
    Empty = 0,
    /// <summary>
    /// A source is chosen, but nothing is loading.
    /// </summary>
    [DomName("NETWORK_IDLE")]
    Idle = 1,
    /// <summary>
    /// The media is being loaded.
    /// </summary>
    [DomName("NETWORK_LOADING")]
    Loading = 2,
    /// <summary>
    /// No usable source was found.
    /// </summary>
    [DomName("NETWORK_NO_SOURCE")]
    NoSource = 3,
}
