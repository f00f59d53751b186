// Stand-ins: this project holds no navigation, history, dialogs, printing or user interface;
// these members of the window throw NotSupportedException.
namespace AngleSharp.Dom;

using AngleSharp.Browser.Dom;
using System;

public sealed partial class Window
{
    /// <summary>
    /// Not supported: there is no navigation, so there is no location.
    /// </summary>
    public ILocation Location => throw new NotSupportedException("The window has no location, as this project holds no navigation.");

    /// <summary>
    /// Not supported: there is no navigation, so there is no session history.
    /// </summary>
    public IHistory History => throw new NotSupportedException("The window has no history, as this project holds no navigation.");

    /// <summary>
    /// Not supported: there is no navigation to open an address with.
    /// </summary>
    public IWindow? Open(String url = "about:blank", String? name = null, String? features = null, String? replace = null) =>
        throw new NotSupportedException("The window cannot open an address, as this project holds no navigation.");

    /// <summary>
    /// Not supported: there is no navigation to stop.
    /// </summary>
    public void Stop() =>
        throw new NotSupportedException("The window cannot stop loading, as this project holds no navigation.");

    /// <summary>
    /// Not supported: there is no user interface to show a message in.
    /// </summary>
    public void Alert(String message) =>
        throw new NotSupportedException("The window cannot show a dialog, as this project holds no user interface.");

    /// <summary>
    /// Not supported: there is no user interface to ask the user in.
    /// </summary>
    public Boolean Confirm(String message) =>
        throw new NotSupportedException("The window cannot show a dialog, as this project holds no user interface.");

    /// <summary>
    /// Not supported: there is no layout or printer to print with.
    /// </summary>
    public void Print() =>
        throw new NotSupportedException("The window cannot print, as this project holds no layout.");
}
