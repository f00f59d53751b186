namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The time element.
/// </summary>
[DomName("HTMLTimeElement")]
public interface IHtmlTimeElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the date and time.
    /// </summary>
    [DomName("dateTime")]
    String? DateTime { get; set; }
}
