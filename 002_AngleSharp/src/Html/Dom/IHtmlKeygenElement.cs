namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// The keygen element.
/// </summary>
[DomName("HTMLKeygenElement")]
public interface IHtmlKeygenElement : IHtmlElement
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
    /// Gets or sets the autofocus flag.
    /// </summary>
    [DomName("autofocus")]
    Boolean Autofocus { get; set; }

    /// <summary>
    /// Gets the labels.
    /// </summary>
    [DomName("labels")]
    INodeList Labels { get; }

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
    /// Gets or sets the name.
    /// </summary>
    [DomName("name")]
    String? Name { get; set; }

    /// <summary>
    /// Gets the type.
    /// </summary>
    [DomName("type")]
    String Type { get; }

    /// <summary>
    /// Gets or sets the type of the generated key.
    /// </summary>
    [DomName("keytype")]
    String? KeyEncryption { get; set; }

    /// <summary>
    /// Gets or sets the challenge.
    /// </summary>
    [DomName("challenge")]
    String? Challenge { get; set; }
}
