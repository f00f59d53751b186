namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The param element.
/// </summary>
[DomName("HTMLParamElement")]
public interface IHtmlParamElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    [DomName("name")]
    String? Name { get; set; }

    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    [DomName("value")]
    String? Value { get; set; }
}
