namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using AngleSharp.Browser.Dom;
using AngleSharp.Dom.Events;
using System;

/// <summary>
/// The window, the global object of a browsing context.
/// </summary>
[DomName("Window")]
public interface IWindow : IEventTarget, IGlobalEventHandlers, IWindowEventHandlers, IWindowTimers
{
    /// <summary>
    /// Gets the document that the window shows.
    /// </summary>
    [DomName("document")]
    IDocument Document { get; }

    /// <summary>
    /// Gets the location.
    /// </summary>
    [DomName("location")]
    [DomPutForwards("href")]
    ILocation Location { get; }

    /// <summary>
    /// Gets the closed flag.
    /// </summary>
    [DomName("closed")]
    Boolean IsClosed { get; }

    /// <summary>
    /// Gets or sets the status.
    /// </summary>
    [DomName("status")]
    String Status { get; set; }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    [DomName("name")]
    String Name { get; set; }

    /// <summary>
    /// Gets the outer height.
    /// </summary>
    [DomName("outerHeight")]
    Int32 OuterHeight { get; }

    /// <summary>
    /// Gets the outer width.
    /// </summary>
    [DomName("outerWidth")]
    Int32 OuterWidth { get; }

    /// <summary>
    /// Gets the screen x.
    /// </summary>
    [DomName("screenX")]
    Int32 ScreenX { get; }

    /// <summary>
    /// Gets the screen y.
    /// </summary>
    [DomName("screenY")]
    Int32 ScreenY { get; }

    /// <summary>
    /// Gets the window proxy of the browsing context.
    /// </summary>
    [DomName("window")]
    [DomName("frames")]
    [DomName("self")]
    IWindow Proxy { get; }

    /// <summary>
    /// Gets the navigator.
    /// </summary>
    [DomName("navigator")]
    INavigator Navigator { get; }

    /// <summary>
    /// Gets the history.
    /// </summary>
    [DomName("history")]
    IHistory History { get; }

    /// <summary>
    /// Closes the window.
    /// </summary>
    [DomName("close")]
    void Close();

    /// <summary>
    /// Opens the address in a new or named window.
    /// </summary>
    [DomName("open")]
    IWindow? Open(String url = "about:blank", String? name = null, String? features = null, String? replace = null);

    /// <summary>
    /// Stops loading the document.
    /// </summary>
    [DomName("stop")]
    void Stop();

    /// <summary>
    /// Focuses the window.
    /// </summary>
    [DomName("focus")]
    void Focus();

    /// <summary>
    /// Removes the focus from the window.
    /// </summary>
    [DomName("blur")]
    void Blur();

    /// <summary>
    /// Shows the message.
    /// </summary>
    [DomName("alert")]
    void Alert(String message);

    /// <summary>
    /// Asks the user to confirm the message.
    /// </summary>
    [DomName("confirm")]
    Boolean Confirm(String message);

    /// <summary>
    /// Prints the document.
    /// </summary>
    [DomName("print")]
    void Print();

}
