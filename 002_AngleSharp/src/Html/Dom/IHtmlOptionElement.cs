namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The option element.
/// </summary>
[DomName("HTMLOptionElement")]
public interface IHtmlOptionElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the disabled flag.
    /// </summary>
    [DomName("disabled")]
    Boolean IsDisabled { get; set; }

    /// <summary>
    /// Gets the form.
    /// </summary>
    [DomName("form")]
    IHtmlFormElement? Form { get; }

    /// <summary>
    /// Gets or sets the label.
    /// </summary>
    [DomName("label")]
    String Label { get; set; }

    /// <summary>
    /// Gets or sets the default selected flag.
    /// </summary>
    [DomName("defaultSelected")]
    Boolean IsDefaultSelected { get; set; }

    /// <summary>
    /// Gets or sets the selected flag.
    /// </summary>
    [DomName("selected")]
    Boolean IsSelected { get; set; }

    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    [DomName("value")]
    String Value { get; set; }

    /// <summary>
    /// Gets or sets the text.
    /// </summary>
    [DomName("text")]
    String Text { get; set; }

    /// <summary>
    /// Gets the index.
    /// </summary>
    [DomName("index")]
    Int32 Index { get; }
}
