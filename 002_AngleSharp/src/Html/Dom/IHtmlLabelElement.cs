namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The label element.
/// </summary>
[DomName("HTMLLabelElement")]
public interface IHtmlLabelElement : IHtmlElement
{
    /// <summary>
    /// Gets the form.
    /// </summary>
    [DomName("form")]
    IHtmlFormElement? Form { get; }

    /// <summary>
    /// Gets or sets the id of the labeled control.
    /// </summary>
    [DomName("htmlFor")]
    String? HtmlFor { get; set; }

    /// <summary>
    /// Gets the control.
    /// </summary>
    [DomName("control")]
    IHtmlElement? Control { get; }
}
