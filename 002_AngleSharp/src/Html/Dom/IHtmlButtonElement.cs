namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// The button element.
/// </summary>
[DomName("HTMLButtonElement")]
public interface IHtmlButtonElement : IHtmlElement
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
    /// Gets the labels.
    /// </summary>
    [DomName("labels")]
    INodeList Labels { get; }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    [DomName("name")]
    String? Name { get; set; }

    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    [DomName("type")]
    String Type { get; set; }

    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    [DomName("value")]
    String Value { get; set; }

    /// <summary>
    /// Gets or sets the form action.
    /// </summary>
    [DomName("formAction")]
    String FormAction { get; set; }

    /// <summary>
    /// Gets or sets the encoding type of the submission.
    /// </summary>
    [DomName("formEnctype")]
    String FormEncType { get; set; }

    /// <summary>
    /// Gets or sets the form method.
    /// </summary>
    [DomName("formMethod")]
    String FormMethod { get; set; }

    /// <summary>
    /// Gets or sets the form no validate flag.
    /// </summary>
    [DomName("formNoValidate")]
    Boolean FormNoValidate { get; set; }

    /// <summary>
    /// Gets or sets the form target.
    /// </summary>
    [DomName("formTarget")]
    String FormTarget { get; set; }
}
