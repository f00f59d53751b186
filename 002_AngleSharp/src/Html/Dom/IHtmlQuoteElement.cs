namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The q or blockquote element.
/// </summary>
[DomName("HTMLQuoteElement")]
public interface IHtmlQuoteElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the address of the quoted source.
    /// </summary>
    [DomName("cite")]
    String? Citation { get; set; }
}
