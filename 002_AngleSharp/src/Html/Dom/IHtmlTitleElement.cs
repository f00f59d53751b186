namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The title element.
/// </summary>
[DomName("HTMLTitleElement")]
public interface IHtmlTitleElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the text.
    /// </summary>
    [DomName("text")]
    String Text { get; set; }
}
