namespace AngleSharp.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The window, the global object of a browsing context.
/// </summary>
[DomName("Window")]
public interface IWindow
{
    /// <summary>
    /// Gets the document that the window shows.
    /// </summary>
    [DomName("document")]
    IDocument Document { get; }
}
