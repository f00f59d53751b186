namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// Creates documents and document types.
/// </summary>
[DomName("DOMImplementation")]
public interface IImplementation
{
    /// <summary>
    /// Creates an HTML document with the given title.
    /// </summary>
    [DomName("createHTMLDocument")]
    IDocument CreateHtmlDocument(String title);

    /// <summary>
    /// Creates a document type node.
    /// </summary>
    [DomName("createDocumentType")]
    IDocumentType CreateDocumentType(String qualifiedName, String publicId, String systemId);

    /// <summary>
    /// Returns true, as every feature counts as supported.
    /// </summary>
    [DomName("hasFeature")]
    Boolean HasFeature(String feature, String? version = null);
}
