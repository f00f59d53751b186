namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The style sheet members of a document.
/// </summary>
[DomName("DocumentStyle")]
[DomNoInterfaceObject]
public interface IDocumentStyle
{
    /// <summary>
    /// Gets the style sheets.
    /// </summary>
    [DomName("styleSheets")]
    [DomSameObject]
    IStyleSheetList StyleSheets { get; }

    /// <summary>
    /// Gets or sets the selected style sheet set.
    /// </summary>
    [DomName("selectedStyleSheetSet")]
    String? SelectedStyleSheetSet { get; set; }

    /// <summary>
    /// Gets the last style sheet set.
    /// </summary>
    [DomName("lastStyleSheetSet")]
    String? LastStyleSheetSet { get; }

    /// <summary>
    /// Gets the preferred style sheet set.
    /// </summary>
    [DomName("preferredStyleSheetSet")]
    String? PreferredStyleSheetSet { get; }

    /// <summary>
    /// Gets the style sheet sets.
    /// </summary>
    [DomName("styleSheetSets")]
    IStringList StyleSheetSets { get; }

    /// <summary>
    /// Enables the style sheets of the given set and disables the others.
    /// </summary>
    [DomName("enableStyleSheetsForSet")]
    void EnableStyleSheetsForSet(String? name);
}
