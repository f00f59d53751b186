namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// A style sheet.
/// </summary>
[DomName("StyleSheet")]
public interface IStyleSheet
{
    /// <summary>
    /// Gets the type.
    /// </summary>
    [DomName("type")]
    String Type { get; }

    /// <summary>
    /// Gets the address.
    /// </summary>
    [DomName("href")]
    String? Href { get; }

    /// <summary>
    /// Gets the owner node.
    /// </summary>
    [DomName("ownerNode")]
    IElement? OwnerNode { get; }

    /// <summary>
    /// Gets the title.
    /// </summary>
    [DomName("title")]
    String? Title { get; }

    /// <summary>
    /// Gets the media query.
    /// </summary>
    [DomName("media")]
    [DomPutForwards("mediaText")]
    IMediaList Media { get; }

    /// <summary>
    /// Gets or sets the disabled flag.
    /// </summary>
    [DomName("disabled")]
    Boolean IsDisabled { get; set; }
}
