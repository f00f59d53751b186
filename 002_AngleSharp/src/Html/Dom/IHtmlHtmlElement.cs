namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The html element.
/// </summary>
[DomName("HTMLHtmlElement")]
public interface IHtmlHtmlElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the manifest.
    /// </summary>
    [DomName("manifest")]
    String? Manifest { get; set; }
}
