namespace AngleSharp.Dom;

/// <summary>
/// Gives the style sheets of style and link elements; a context hands it in as a service (the
/// CSS part has one).
/// </summary>
public interface IStyleSheetProvider
{
    /// <summary>
    /// Gets the sheet of the element, or null if it has none.
    /// </summary>
    IStyleSheet? GetSheet(IElement owner);
}
