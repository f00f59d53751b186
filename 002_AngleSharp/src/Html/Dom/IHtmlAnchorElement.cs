namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// The a element.
/// </summary>
[DomName("HTMLAnchorElement")]
public interface IHtmlAnchorElement : IHtmlElement, IUrlUtilities
{
    /// <summary>
    /// Gets or sets the target.
    /// </summary>
    [DomName("target")]
    String? Target { get; set; }

    /// <summary>
    /// Gets or sets the file name for downloads.
    /// </summary>
    [DomName("download")]
    String? Download { get; set; }

    /// <summary>
    /// Gets the addresses to ping.
    /// </summary>
    [DomName("ping")]
    ISettableTokenList Ping { get; }

    /// <summary>
    /// Gets or sets the relationship of the link.
    /// </summary>
    [DomName("rel")]
    String? Relation { get; set; }

    /// <summary>
    /// Gets the relationships of the link.
    /// </summary>
    [DomName("relList")]
    [DomSameObject]
    ITokenList RelationList { get; }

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
    /// Gets the text.
    /// </summary>
    [DomName("text")]
    String Text { get; }
}
