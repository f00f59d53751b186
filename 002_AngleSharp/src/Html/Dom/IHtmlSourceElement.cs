namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The source element.
/// </summary>
[DomName("HTMLSourceElement")]
public interface IHtmlSourceElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the address of the resource.
    /// </summary>
    [DomName("src")]
    String? Source { get; set; }

    /// <summary>
    /// Gets or sets the set of image sources.
    /// </summary>
    [DomName("srcset")]
    String? SourceSet { get; set; }

    /// <summary>
    /// Gets or sets the sizes.
    /// </summary>
    [DomName("sizes")]
    String? Sizes { get; set; }

    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    [DomName("type")]
    String? Type { get; set; }

    /// <summary>
    /// Gets or sets the media query.
    /// </summary>
    [DomName("media")]
    String? Media { get; set; }
}
