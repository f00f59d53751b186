// Stand-ins: this project holds no navigation, so no handler for a scheme or a content type can
// be registered or used; these members of the navigator throw NotSupportedException.
namespace AngleSharp.Browser.Dom;

using System;

public sealed partial class Navigator
{
    /// <summary>
    /// Not supported: there is no navigation to hand a scheme to.
    /// </summary>
    public void RegisterProtocolHandler(String scheme, String url, String title) => throw Unsupported();

    /// <summary>
    /// Not supported: there is no navigation to hand a content type to.
    /// </summary>
    public void RegisterContentHandler(String mimeType, String url, String title) => throw Unsupported();

    /// <summary>
    /// Not supported: there is no navigation to hand a scheme to.
    /// </summary>
    public String IsProtocolHandlerRegistered(String scheme, String url) => throw Unsupported();

    /// <summary>
    /// Not supported: there is no navigation to hand a content type to.
    /// </summary>
    public String IsContentHandlerRegistered(String mimeType, String url) => throw Unsupported();

    /// <summary>
    /// Not supported: there is no navigation to hand a scheme to.
    /// </summary>
    public void UnregisterProtocolHandler(String scheme, String url) => throw Unsupported();

    /// <summary>
    /// Not supported: there is no navigation to hand a content type to.
    /// </summary>
    public void UnregisterContentHandler(String mimeType, String url) => throw Unsupported();

    private static NotSupportedException Unsupported() =>
        new("The navigator cannot register handlers, as this project holds no navigation.");
}
