namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The meta element.
/// </summary>
[DomName("HTMLMetaElement")]
public interface IHtmlMetaElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    [DomName("name")]
    String? Name { get; set; }

    /// <summary>
    /// Gets or sets the pragma directive.
    /// </summary>
    [DomName("httpEquiv")]
    String? HttpEquivalent { get; set; }

    /// <summary>
    /// Gets or sets the character encoding.
    /// </summary>
    [DomName("charset")]
    String? Charset { get; set; }

    /// <summary>
    /// Gets or sets the content.
    /// </summary>
    [DomName("content")]
    String? Content { get; set; }
}
