namespace AngleSharp.Browser.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;

/// <summary>
/// The offline cache of an application.
/// </summary>
[DomName("ApplicationCache")]
public interface IApplicationCache : IEventTarget
{
    /// <summary>
    /// Gets the status.
    /// </summary>
    [DomName("status")]
    CacheStatus Status { get; }

    /// <summary>
    /// Checks for an update of the cache.
    /// </summary>
    [DomName("update")]
    void Update();

    /// <summary>
    /// Cancels the cache download.
    /// </summary>
    [DomName("abort")]
    void Abort();

    /// <summary>
    /// Switches to the most recent cache.
    /// </summary>
    [DomName("swapCache")]
    void Swap();

    /// <summary>
    /// Fired on the checking event.
    /// </summary>
    [DomName("onchecking")]
    event DomEventHandler Checking;

    /// <summary>
    /// Fired on the error event.
    /// </summary>
    [DomName("onerror")]
    event DomEventHandler Error;

    /// <summary>
    /// Fired on the noupdate event.
    /// </summary>
    [DomName("onnoupdate")]
    event DomEventHandler NoUpdate;

    /// <summary>
    /// Fired on the downloading event.
    /// </summary>
    [DomName("ondownloading")]
    event DomEventHandler Downloading;

    /// <summary>
    /// Fired on the progress event.
    /// </summary>
    [DomName("onprogress")]
    event DomEventHandler Progress;

    /// <summary>
    /// Fired on the updateready event.
    /// </summary>
    [DomName("onupdateready")]
    event DomEventHandler UpdateReady;

    /// <summary>
    /// Fired on the cached event.
    /// </summary>
    [DomName("oncached")]
    event DomEventHandler Cached;

    /// <summary>
    /// Fired on the obsolete event.
    /// </summary>
    [DomName("onobsolete")]
    event DomEventHandler Obsolete;
}
