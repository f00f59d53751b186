namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// The textarea element.
/// </summary>
[DomName("HTMLTextAreaElement")]
public interface IHtmlTextAreaElement : IHtmlElement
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
    /// Gets the type.
    /// </summary>
    [DomName("type")]
    String Type { get; }

    /// <summary>
    /// Gets or sets the required flag.
    /// </summary>
    [DomName("required")]
    Boolean IsRequired { get; set; }

    /// <summary>
    /// Gets or sets the read only flag.
    /// </summary>
    [DomName("readOnly")]
    Boolean IsReadOnly { get; set; }

    /// <summary>
    /// Gets or sets the default value.
    /// </summary>
    [DomName("defaultValue")]
    String DefaultValue { get; set; }

    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    [DomName("value")]
    String Value { get; set; }

    /// <summary>
    /// Gets or sets the wrapping mode.
    /// </summary>
    [DomName("wrap")]
    String? Wrap { get; set; }

    /// <summary>
    /// Gets the length of the text.
    /// </summary>
    [DomName("textLength")]
    Int32 TextLength { get; }

    /// <summary>
    /// Gets or sets the visible height in lines.
    /// </summary>
    [DomName("rows")]
    Int32 Rows { get; set; }

    /// <summary>
    /// Gets or sets the visible width in characters.
    /// </summary>
    [DomName("cols")]
    Int32 Columns { get; set; }

    /// <summary>
    /// Gets or sets the max length.
    /// </summary>
    [DomName("maxLength")]
    Int32 MaxLength { get; set; }

    /// <summary>
    /// Gets or sets the placeholder.
    /// </summary>
    [DomName("placeholder")]
    String? Placeholder { get; set; }

    /// <summary>
    /// Gets the selection direction.
    /// </summary>
    [DomName("selectionDirection")]
    String? SelectionDirection { get; }

    /// <summary>
    /// Gets or sets the name of the field that submits the text direction.
    /// </summary>
    [DomName("dirName")]
    String? DirectionName { get; set; }

    /// <summary>
    /// Gets or sets the selection start.
    /// </summary>
    [DomName("selectionStart")]
    Int32 SelectionStart { get; set; }

    /// <summary>
    /// Gets or sets the selection end.
    /// </summary>
    [DomName("selectionEnd")]
    Int32 SelectionEnd { get; set; }

    /// <summary>
    /// Selects the whole text.
    /// </summary>
    [DomName("select")]
    void SelectAll();

    /// <summary>
    /// Selects the given range of the text.
    /// </summary>
    [DomName("setSelectionRange")]
    void Select(Int32 selectionStart, Int32 selectionEnd, String? selectionDirection = null);
}
