namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The data element.
/// </summary>
[DomName("HTMLDataElement")]
public interface IHtmlDataElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    [DomName("value")]
    String Value { get; set; }
}
