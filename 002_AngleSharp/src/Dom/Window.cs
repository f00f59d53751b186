namespace AngleSharp.Dom;

/// <summary>
/// The window of a browsing context.
/// </summary>
public sealed class Window : IWindow
{
    internal Window(Document document)
    {
        Document = document;
    }

    /// <summary>
    /// Gets the document that the window shows.
    /// </summary>
    public Document Document { get; }

    IDocument IWindow.Document => Document;
}
