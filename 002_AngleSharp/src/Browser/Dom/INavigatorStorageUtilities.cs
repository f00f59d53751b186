namespace AngleSharp.Browser.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The storage members of a navigator.
/// </summary>
[DomName("NavigatorStorageUtils")]
[DomNoInterfaceObject]
public interface INavigatorStorageUtilities
{
    /// <summary>
    /// Releases the storage mutex so other scripts may update the storage.
    /// </summary>
    [DomName("yieldForStorageUpdates")]
    void WaitForStorageUpdates();
}
