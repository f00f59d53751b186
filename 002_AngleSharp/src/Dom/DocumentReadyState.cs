namespace AngleSharp.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The loading states of a document.
/// </summary>
[DomLiterals]
public enum DocumentReadyState
{
    /// <summary>
    /// The document is still loading.
    /// </summary>
    [DomName("loading")]
    Loading,
    /// <summary>
    /// The document is parsed, but subresources may still load.
    /// </summary>
    [DomName("interactive")]
    Interactive,
    /// <summary>
    /// The document and its subresources are loaded.
    /// </summary>
    [DomName("complete")]
    Complete,
}
