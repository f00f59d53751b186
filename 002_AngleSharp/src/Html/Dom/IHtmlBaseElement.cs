namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The base element.
/// </summary>
[DomName("HTMLBaseElement")]
public interface IHtmlBaseElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the address.
    /// </summary>
    [DomName("href")]
    String Href { get; set; }

    /// <summary>
    /// Gets or sets the target.
    /// </summary>
    [DomName("target")]
    String? Target { get; set; }
}
