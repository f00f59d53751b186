namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The ins or del element.
/// </summary>
[DomName("HTMLModElement")]
public interface IHtmlModElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the address of the quoted source.
    /// </summary>
    [DomName("cite")]
    String? Citation { get; set; }

    /// <summary>
    /// Gets or sets the date and time.
    /// </summary>
    [DomName("dateTime")]
    String? DateTime { get; set; }
}
