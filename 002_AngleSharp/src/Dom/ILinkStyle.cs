namespace AngleSharp.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The style sheet of a linking element.
/// </summary>
[DomName("LinkStyle")]
[DomNoInterfaceObject]
public interface ILinkStyle
{
    /// <summary>
    /// Gets the sheet.
    /// </summary>
    [DomName("sheet")]
    IStyleSheet? Sheet { get; }
}
