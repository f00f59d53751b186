namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The details element.
/// </summary>
[DomName("HTMLDetailsElement")]
public interface IHtmlDetailsElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the open flag.
    /// </summary>
    [DomName("open")]
    Boolean IsOpen { get; set; }
}
