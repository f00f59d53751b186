namespace AngleSharp.Dom;

using System;

/// <summary>
/// Creates documents and document types for the document that hands it out.
/// </summary>
sealed class DomImplementation : IImplementation
{
    private readonly Document _document;

    /// <summary>
    /// Creates the implementation of the given document.
    /// </summary>
    public DomImplementation(Document document)
    {
        _document = document;
    }

    /// <summary>
    /// Creates an HTML document of the same browsing context, but shown by no window, with a
    /// doctype, an html element, a head with the title and a body.
    /// </summary>
    public IDocument CreateHtmlDocument(String title)
    {
        var document = new Document(_document.Context);
        var html = document.CreateUncustomizedElement("html");
        var head = document.CreateUncustomizedElement("head");
        var titleElement = document.CreateUncustomizedElement("title");
        document.AppendChild(new DocumentType(document, "html", String.Empty, String.Empty));
        document.AppendChild(html);
        html.AppendChild(head);
        head.AppendChild(titleElement);
        titleElement.AppendChild(document.CreateTextNode(title));
        html.AppendChild(document.CreateUncustomizedElement("body"));
        return document;
    }

    /// <summary>
    /// Creates a doctype of the document; the name must be a qualified name.
    /// </summary>
    public IDocumentType CreateDocumentType(String qualifiedName, String publicId, String systemId)
    {
        Document.SplitQualifiedName(qualifiedName);
        return new DocumentType(_document, qualifiedName, publicId, systemId);
    }

    /// <summary>
    /// Returns true, as the DOM standard has every feature count as supported.
    /// </summary>
    public Boolean HasFeature(String feature, String? version = null) => true;
}
