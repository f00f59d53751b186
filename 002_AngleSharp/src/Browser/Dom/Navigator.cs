namespace AngleSharp.Browser.Dom;

using System;

/// <summary>
/// The navigator of a window, with the plain values of a user agent that has no user interface.
/// </summary>
public sealed partial class Navigator : INavigator
{
    internal Navigator()
    {
    }

    /// <summary>
    /// Gets "Netscape", the name the HTML standard asks for.
    /// </summary>
    public String Name => "Netscape";

    /// <summary>
    /// Gets "4.0", a version the HTML standard allows.
    /// </summary>
    public String Version => "4.0";

    /// <summary>
    /// Gets the empty string, which the HTML standard allows instead of the platform.
    /// </summary>
    public String Platform => String.Empty;

    /// <summary>
    /// Gets the user agent string.
    /// </summary>
    public String UserAgent => "Mozilla/5.0 (compatible; AngleSharp)";

    /// <summary>
    /// Gets true, as nothing here tells that the user agent is offline.
    /// </summary>
    public Boolean IsOnline => true;

    /// <summary>
    /// Does nothing, as there is no storage mutex to release.
    /// </summary>
    public void WaitForStorageUpdates()
    {
    }
}
