namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The command element.
/// </summary>
[DomName("HTMLCommandElement")]
public interface IHtmlCommandElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    [DomName("type")]
    String? Type { get; set; }

    /// <summary>
    /// Gets or sets the label.
    /// </summary>
    [DomName("label")]
    String? Label { get; set; }

    /// <summary>
    /// Gets or sets the icon.
    /// </summary>
    [DomName("icon")]
    String? Icon { get; set; }

    /// <summary>
    /// Gets or sets the disabled flag.
    /// </summary>
    [DomName("disabled")]
    Boolean IsDisabled { get; set; }

    /// <summary>
    /// Gets or sets the checked flag.
    /// </summary>
    [DomName("checked")]
    Boolean IsChecked { get; set; }

    /// <summary>
    /// Gets or sets the name of the radio group.
    /// </summary>
    [DomName("radiogroup")]
    String? RadioGroup { get; set; }

    /// <summary>
    /// Gets the command.
    /// </summary>
    [DomName("command")]
    IHtmlElement? Command { get; }
}
