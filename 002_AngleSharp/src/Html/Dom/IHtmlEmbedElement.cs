namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The embed element.
/// </summary>
[DomName("HTMLEmbedElement")]
public interface IHtmlEmbedElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the address of the resource.
    /// </summary>
    [DomName("src")]
    String? Source { get; set; }

    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    [DomName("type")]
    String? Type { get; set; }

    /// <summary>
    /// Gets or sets the width.
    /// </summary>
    [DomName("width")]
    String? DisplayWidth { get; set; }

    /// <summary>
    /// Gets or sets the height.
    /// </summary>
    [DomName("height")]
    String? DisplayHeight { get; set; }
}
