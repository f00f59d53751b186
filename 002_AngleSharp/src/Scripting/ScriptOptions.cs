namespace AngleSharp.Scripting;

using AngleSharp.Browser;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using System.Text;

/// <summary>
/// Passed to all registered user agent script compilers to supply common
/// properties for the current compilation.
/// </summary>
public sealed class ScriptOptions
{
    /// <summary>
    /// Creates a new set of script options.
    /// </summary>
    /// <param name="document">The document that will be running the script.</param>
    /// <param name="loop">The event loop to use.</param>
    public ScriptOptions(IDocument document, IEventLoop loop)
    {
        // Both values are stored exactly as given, with no null check. Element and Encoding start
        // as null and stay null unless a caller sets them.
        Document = document;
        EventLoop = loop;
    }

    /// <summary>
    /// Gets the event loop to use.
    /// </summary>
    public IEventLoop EventLoop { get; }

    /// <summary>
    /// Gets the document in which the script will be executed.
    /// </summary>
    public IDocument Document { get; }

    /// <summary>
    /// Gets or sets the element that holds (or will hold) the code.
    /// </summary>
    public IHtmlScriptElement? Element { get; set; }

    /// <summary>
    /// Gets or sets the encoding of the code.
    /// </summary>
    public Encoding? Encoding { get; set; }
}
