namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// The map element.
/// </summary>
[DomName("HTMLMapElement")]
public interface IHtmlMapElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    [DomName("name")]
    String? Name { get; set; }

    /// <summary>
    /// Gets the areas.
    /// </summary>
    [DomName("areas")]
    [DomSameObject]
    IHtmlCollection<IHtmlAreaElement> Areas { get; }

    /// <summary>
    /// Gets the images.
    /// </summary>
    [DomName("images")]
    IHtmlCollection<IHtmlImageElement> Images { get; }
}
