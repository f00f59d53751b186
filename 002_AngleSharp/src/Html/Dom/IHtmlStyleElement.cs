namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// The style element.
/// </summary>
[DomName("HTMLStyleElement")]
public interface IHtmlStyleElement : IHtmlElement, ILinkStyle
{
    /// <summary>
    /// Gets or sets the disabled flag.
    /// </summary>
    [DomName("disabled")]
    Boolean IsDisabled { get; set; }

    /// <summary>
    /// Gets or sets the media query.
    /// </summary>
    [DomName("media")]
    String? Media { get; set; }

    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    [DomName("type")]
    String? Type { get; set; }

    /// <summary>
    /// Gets or sets the scoped flag.
    /// </summary>
    [DomName("scoped")]
    Boolean IsScoped { get; set; }
}
