namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The root of a shadow tree.
/// </summary>
[DomName("ShadowRoot")]
public interface IShadowRoot : IDocumentFragment
{
    /// <summary>
    /// Gets the element that hosts the shadow tree.
    /// </summary>
    [DomName("host")]
    IElement? Host { get; }

    /// <summary>
    /// Gets the active element.
    /// </summary>
    [DomName("activeElement")]
    IElement? ActiveElement { get; }

    /// <summary>
    /// Gets or sets the inner HTML.
    /// </summary>
    [DomName("innerHTML")]
    String InnerHtml { get; set; }

    /// <summary>
    /// Gets the mode.
    /// </summary>
    [DomName("mode")]
    ShadowRootMode Mode { get; }

    /// <summary>
    /// Gets the style sheets.
    /// </summary>
    [DomName("styleSheets")]
    [DomSameObject]
    IStyleSheetList StyleSheets { get; }

    /// <summary>
    /// Replaces the children by the parsed HTML, shadow roots included.
    /// </summary>
    [DomName("setHTMLUnsafe")]
    void SetHtmlUnsafe(String html);

}
