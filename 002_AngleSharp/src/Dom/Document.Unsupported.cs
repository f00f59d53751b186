// Stand-ins: this project holds no streaming HTML parser (a document that is written to), no editing, no navigation and no element class
// outside HTML and SVG; these members of Document throw NotSupportedException.
namespace AngleSharp.Dom;

using System;

/// <summary>
/// The members of a document that need an engine this project does not hold.
/// </summary>
public partial class Document
{
    /// <summary>
    /// Stand-in: opening a document for writing needs a streaming HTML parser.
    /// </summary>
    public IDocument Open(String type = "text/html", String? replace = null) => throw Unsupported("document.open needs a streaming HTML parser");

    /// <summary>
    /// Stand-in: closing the input stream needs a streaming HTML parser.
    /// </summary>
    public void Close() => throw Unsupported("document.close needs a streaming HTML parser");

    /// <summary>
    /// Stand-in: writing markup needs a streaming HTML parser.
    /// </summary>
    public void Write(String content) => throw Unsupported("document.write needs a streaming HTML parser");

    /// <summary>
    /// Stand-in: writing markup needs a streaming HTML parser.
    /// </summary>
    public void WriteLine(String content) => throw Unsupported("document.writeln needs a streaming HTML parser");

    /// <summary>
    /// Stand-in: loading needs a loader and a streaming HTML parser.
    /// </summary>
    public void Load(String url) => throw Unsupported("document.load needs a loader and a streaming HTML parser");

    /// <summary>
    /// Stand-in: the location belongs to navigation.
    /// </summary>
    public ILocation? Location => throw Unsupported("document.location needs navigation");

    /// <summary>
    /// Stand-in: editing commands need an editing engine.
    /// </summary>
    public Boolean ExecuteCommand(String commandId, Boolean showUserInterface = false, String value = "") => throw Unsupported("execCommand needs an editing engine");

    /// <summary>
    /// Stand-in: editing commands need an editing engine.
    /// </summary>
    public Boolean IsCommandEnabled(String commandId) => throw Unsupported("queryCommandEnabled needs an editing engine");

    /// <summary>
    /// Stand-in: editing commands need an editing engine.
    /// </summary>
    public Boolean IsCommandIndeterminate(String commandId) => throw Unsupported("queryCommandIndeterm needs an editing engine");

    /// <summary>
    /// Stand-in: editing commands need an editing engine.
    /// </summary>
    public Boolean IsCommandExecuted(String commandId) => throw Unsupported("queryCommandState needs an editing engine");

    /// <summary>
    /// Stand-in: editing commands need an editing engine.
    /// </summary>
    public Boolean IsCommandSupported(String commandId) => throw Unsupported("queryCommandSupported needs an editing engine");

    /// <summary>
    /// Stand-in: editing commands need an editing engine.
    /// </summary>
    public String? GetCommandValue(String commandId) => throw Unsupported("queryCommandValue needs an editing engine");

    /// <summary>
    /// Stand-in: this project has element classes for the HTML and SVG namespaces only.
    /// </summary>
    private Element CreateForeignElement(String? namespaceUri, String? prefix, String localName) =>
        throw Unsupported("An element of the namespace '" + namespaceUri + "' needs an element class");

    private static NotSupportedException Unsupported(String message) => new(message + ", which this project does not hold.");
}
