namespace AngleSharp.Browser.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The protocol and content handlers of a navigator.
/// </summary>
[DomName("NavigatorContentUtils")]
[DomNoInterfaceObject]
public interface INavigatorContentUtilities
{
    /// <summary>
    /// Registers a handler for the scheme.
    /// </summary>
    [DomName("registerProtocolHandler")]
    void RegisterProtocolHandler(String scheme, String url, String title);

    /// <summary>
    /// Registers a handler for the content type.
    /// </summary>
    [DomName("registerContentHandler")]
    void RegisterContentHandler(String mimeType, String url, String title);

    /// <summary>
    /// Returns the state of the handler for the scheme.
    /// </summary>
    [DomName("isProtocolHandlerRegistered")]
    String IsProtocolHandlerRegistered(String scheme, String url);

    /// <summary>
    /// Returns the state of the handler for the content type.
    /// </summary>
    [DomName("isContentHandlerRegistered")]
    String IsContentHandlerRegistered(String mimeType, String url);

    /// <summary>
    /// Removes the handler for the scheme.
    /// </summary>
    [DomName("unregisterProtocolHandler")]
    void UnregisterProtocolHandler(String scheme, String url);

    /// <summary>
    /// Removes the handler for the content type.
    /// </summary>
    [DomName("unregisterContentHandler")]
    void UnregisterContentHandler(String mimeType, String url);
}
