namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The menuitem element.
/// </summary>
[DomName("HTMLMenuItemElement")]
public interface IHtmlMenuItemElement : IHtmlElement
{
    /// <summary>
    /// Gets the command.
    /// </summary>
    [DomName("command")]
    IHtmlElement? Command { get; }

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
    /// Gets or sets the default flag.
    /// </summary>
    [DomName("default")]
    Boolean IsDefault { get; set; }

    /// <summary>
    /// Gets or sets the name of the radio group.
    /// </summary>
    [DomName("radiogroup")]
    String? RadioGroup { get; set; }
}
