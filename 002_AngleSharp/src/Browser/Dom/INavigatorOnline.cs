namespace AngleSharp.Browser.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The online state of a navigator.
/// </summary>
[DomName("NavigatorOnLine")]
[DomNoInterfaceObject]
public interface INavigatorOnline
{
    /// <summary>
    /// Gets the online flag.
    /// </summary>
    [DomName("onLine")]
    Boolean IsOnline { get; }
}
