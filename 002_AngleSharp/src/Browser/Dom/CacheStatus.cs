namespace AngleSharp.Browser.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The states of an application cache.
/// </summary>
public enum CacheStatus
{
    /// <summary>
    /// There is no cache.
    /// </summary>
    [DomName("UNCACHED")]
    Uncached = 0,
    /// <summary>
    /// The cache is up to date.
    /// </summary>
    [DomName("IDLE")]
    Idle = 1,
    /// <summary>
    /// The manifest is being checked.
    /// </summary>
    [DomName("CHECKING")]
    Checking = 2,
    /// <summary>
    /// Resources are being downloaded.
    /// </summary>
    [DomName("DOWNLOADING")]
    Downloading = 3,
    /// <summary>
    /// A new cache is ready.
    /// </summary>
    [DomName("UPDATEREADY")]
    UpdateReady = 4,
    /// <summary>
    /// The cache is obsolete.
    /// </summary>
    [DomName("OBSOLETE")]
    Obsolete = 5,
}
