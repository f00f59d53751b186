namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// The object element.
/// </summary>
[DomName("HTMLObjectElement")]
public interface IHtmlObjectElement : IHtmlElement
{
    /// <summary>
    /// Gets the will validate flag.
    /// </summary>
    [DomName("willValidate")]
    Boolean WillValidate { get; }

    /// <summary>
    /// Gets the validity.
    /// </summary>
    [DomName("validity")]
    IValidityState Validity { get; }

    /// <summary>
    /// Gets the validation message.
    /// </summary>
    [DomName("validationMessage")]
    String? ValidationMessage { get; }

    /// <summary>
    /// Checks if the element is valid.
    /// </summary>
    [DomName("checkValidity")]
    Boolean CheckValidity();

    /// <summary>
    /// Sets a custom error message.
    /// </summary>
    [DomName("setCustomValidity")]
    void SetCustomValidity(String error);

    /// <summary>
    /// Gets or sets the address of the resource.
    /// </summary>
    [DomName("data")]
    String? Source { get; set; }

    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    [DomName("type")]
    String? Type { get; set; }

    /// <summary>
    /// Gets or sets the type must match flag.
    /// </summary>
    [DomName("typeMustMatch")]
    Boolean TypeMustMatch { get; set; }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    [DomName("name")]
    String? Name { get; set; }

    /// <summary>
    /// Gets or sets the name of the image map.
    /// </summary>
    [DomName("useMap")]
    String? UseMap { get; set; }

    /// <summary>
    /// Gets the form.
    /// </summary>
    [DomName("form")]
    IHtmlFormElement? Form { get; }

    /// <summary>
    /// Gets or sets the width.
    /// </summary>
    [DomName("width")]
    Int32 DisplayWidth { get; set; }

    /// <summary>
    /// Gets or sets the height.
    /// </summary>
    [DomName("height")]
    Int32 DisplayHeight { get; set; }

    /// <summary>
    /// Gets the content document.
    /// </summary>
    [DomName("contentDocument")]
    IDocument? ContentDocument { get; }

    /// <summary>
    /// Gets the content window.
    /// </summary>
    [DomName("contentWindow")]
    IWindow? ContentWindow { get; }
}
