namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The optgroup element.
/// </summary>
[DomName("HTMLOptGroupElement")]
public interface IHtmlOptionsGroupElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the disabled flag.
    /// </summary>
    [DomName("disabled")]
    Boolean IsDisabled { get; set; }

    /// <summary>
    /// Gets or sets the label.
    /// </summary>
    [DomName("label")]
    String? Label { get; set; }
}
