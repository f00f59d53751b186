namespace AngleSharp.Html.Construction;

using AngleSharp.Dom;

/// <summary>
/// A document as an HTML parser builds it, which knows its quirks mode.
/// </summary>
public interface IConstructableDocument : IDocument
{
    /// <summary>
    /// Gets the quirks mode the parser chose from the doctype.
    /// </summary>
    QuirksMode QuirksMode { get; }
}
