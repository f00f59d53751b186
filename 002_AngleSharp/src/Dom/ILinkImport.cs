namespace AngleSharp.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The imported document of a link.
/// </summary>
[DomName("LinkImport")]
[DomNoInterfaceObject]
public interface ILinkImport
{
    /// <summary>
    /// Gets the import.
    /// </summary>
    [DomName("import")]
    IDocument? Import { get; }
}
