namespace AngleSharp.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The sibling members of child nodes other than the document type.
/// </summary>
[DomName("NonDocumentTypeChildNode")]
[DomNoInterfaceObject]
public interface INonDocumentTypeChildNode
{
    /// <summary>
    /// Gets the next element sibling.
    /// </summary>
    [DomName("nextElementSibling")]
    IElement? NextElementSibling { get; }

    /// <summary>
    /// Gets the previous element sibling.
    /// </summary>
    [DomName("previousElementSibling")]
    IElement? PreviousElementSibling { get; }
}
