namespace AngleSharp.Browser.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The identification of a navigator.
/// </summary>
[DomName("NavigatorID")]
[DomNoInterfaceObject]
public interface INavigatorId
{
    /// <summary>
    /// Gets the name of the browser.
    /// </summary>
    [DomName("appName")]
    String Name { get; }

    /// <summary>
    /// Gets the version of the browser.
    /// </summary>
    [DomName("appVersion")]
    String Version { get; }

    /// <summary>
    /// Gets the platform.
    /// </summary>
    [DomName("platform")]
    String Platform { get; }

    /// <summary>
    /// Gets the user agent string.
    /// </summary>
    [DomName("userAgent")]
    String UserAgent { get; }
}
