namespace AngleSharp.Svg.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// The style element of SVG.
/// </summary>
[DomName("SVGStyleElement")]
public interface ISvgStyleElement : ISvgElement, ILinkStyle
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
}
