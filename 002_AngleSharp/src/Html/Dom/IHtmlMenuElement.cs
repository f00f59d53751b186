namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The menu element.
/// </summary>
[DomName("HTMLMenuElement")]
public interface IHtmlMenuElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the label.
    /// </summary>
    [DomName("label")]
    String? Label { get; set; }

    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    [DomName("type")]
    String? Type { get; set; }
}
