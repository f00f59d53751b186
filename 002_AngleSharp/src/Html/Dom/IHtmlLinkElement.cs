namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// The link element.
/// </summary>
[DomName("HTMLLinkElement")]
public interface IHtmlLinkElement : IHtmlElement, ILinkStyle, ILinkImport
{
    /// <summary>
    /// Gets or sets the disabled flag.
    /// </summary>
    [DomName("disabled")]
    Boolean IsDisabled { get; set; }

    /// <summary>
    /// Gets or sets the address.
    /// </summary>
    [DomName("href")]
    String? Href { get; set; }

    /// <summary>
    /// Gets or sets the relationship of the link.
    /// </summary>
    [DomName("rel")]
    String? Relation { get; set; }

    /// <summary>
    /// Gets or sets the reverse relationship of the link.
    /// </summary>
    [DomName("rev")]
    String? ReverseRelation { get; set; }

    /// <summary>
    /// Gets the relationships of the link.
    /// </summary>
    [DomName("relList")]
    [DomSameObject]
    ITokenList RelationList { get; }

    /// <summary>
    /// Gets or sets the media query.
    /// </summary>
    [DomName("media")]
    String? Media { get; set; }

    /// <summary>
    /// Gets or sets the language of the linked resource.
    /// </summary>
    [DomName("hreflang")]
    String? TargetLanguage { get; set; }

    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    [DomName("type")]
    String? Type { get; set; }

    /// <summary>
    /// Gets the sizes.
    /// </summary>
    [DomName("sizes")]
    [DomSameObject]
    ISettableTokenList Sizes { get; }

    /// <summary>
    /// Gets or sets the integrity metadata.
    /// </summary>
    [DomName("integrity")]
    String? Integrity { get; set; }

    /// <summary>
    /// Gets or sets the CORS setting.
    /// </summary>
    [DomName("crossOrigin")]
    String? CrossOrigin { get; set; }

    /// <summary>
    /// Gets or sets the cryptographic nonce.
    /// </summary>
    [DomName("nonce")]
    String? NumberUsedOnce { get; set; }
}
