namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using AngleSharp.Io.Dom;
using System;

/// <summary>
/// The input element.
/// </summary>
[DomName("HTMLInputElement")]
public interface IHtmlInputElement : IHtmlElement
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
    /// Gets or sets the accept.
    /// </summary>
    [DomName("accept")]
    String? Accept { get; set; }

    /// <summary>
    /// Gets or sets the autocomplete.
    /// </summary>
    [DomName("autocomplete")]
    String? Autocomplete { get; set; }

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
    /// Gets the files.
    /// </summary>
    [DomName("files")]
    IFileList? Files { get; }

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
    /// Gets or sets the alternative text.
    /// </summary>
    [DomName("alt")]
    String? AlternativeText { get; set; }

    /// <summary>
    /// Gets or sets the address of the resource.
    /// </summary>
    [DomName("src")]
    String? Source { get; set; }

    /// <summary>
    /// Gets or sets the maximum.
    /// </summary>
    [DomName("max")]
    String? Maximum { get; set; }

    /// <summary>
    /// Gets or sets the minimum.
    /// </summary>
    [DomName("min")]
    String? Minimum { get; set; }

    /// <summary>
    /// Gets or sets the pattern.
    /// </summary>
    [DomName("pattern")]
    String? Pattern { get; set; }

    /// <summary>
    /// Gets or sets the step.
    /// </summary>
    [DomName("step")]
    String? Step { get; set; }

    /// <summary>
    /// Gets the list.
    /// </summary>
    [DomName("list")]
    IHtmlDataListElement? List { get; }

    /// <summary>
    /// Gets or sets the form action.
    /// </summary>
    [DomName("formAction")]
    String? FormAction { get; set; }

    /// <summary>
    /// Gets or sets the encoding type of the submission.
    /// </summary>
    [DomName("formEnctype")]
    String? FormEncType { get; set; }

    /// <summary>
    /// Gets or sets the form method.
    /// </summary>
    [DomName("formMethod")]
    String? FormMethod { get; set; }

    /// <summary>
    /// Gets or sets the form no validate flag.
    /// </summary>
    [DomName("formNoValidate")]
    Boolean FormNoValidate { get; set; }

    /// <summary>
    /// Gets or sets the form target.
    /// </summary>
    [DomName("formTarget")]
    String? FormTarget { get; set; }

    /// <summary>
    /// Gets or sets the default value.
    /// </summary>
    [DomName("defaultValue")]
    String? DefaultValue { get; set; }

    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    [DomName("value")]
    String Value { get; set; }

    /// <summary>
    /// Gets or sets the value as number.
    /// </summary>
    [DomName("valueAsNumber")]
    Double ValueAsNumber { get; set; }

    /// <summary>
    /// Gets or sets the value as date.
    /// </summary>
    [DomName("valueAsDate")]
    DateTime? ValueAsDate { get; set; }

    /// <summary>
    /// Gets or sets the indeterminate flag.
    /// </summary>
    [DomName("indeterminate")]
    Boolean IsIndeterminate { get; set; }

    /// <summary>
    /// Gets or sets the default checked flag.
    /// </summary>
    [DomName("defaultChecked")]
    Boolean IsDefaultChecked { get; set; }

    /// <summary>
    /// Gets or sets the checked flag.
    /// </summary>
    [DomName("checked")]
    Boolean IsChecked { get; set; }

    /// <summary>
    /// Gets or sets the size.
    /// </summary>
    [DomName("size")]
    Int32 Size { get; set; }

    /// <summary>
    /// Gets or sets the multiple flag.
    /// </summary>
    [DomName("multiple")]
    Boolean IsMultiple { get; set; }

    /// <summary>
    /// Gets or sets the max length.
    /// </summary>
    [DomName("maxLength")]
    Int32 MaxLength { get; set; }

    /// <summary>
    /// Gets or sets the min length.
    /// </summary>
    [DomName("minLength")]
    Int32 MinLength { get; set; }

    /// <summary>
    /// Gets or sets the placeholder.
    /// </summary>
    [DomName("placeholder")]
    String? Placeholder { get; set; }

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
    /// Increases the value by n steps.
    /// </summary>
    [DomName("stepUp")]
    void StepUp(Int32 n = 1);

    /// <summary>
    /// Decreases the value by n steps.
    /// </summary>
    [DomName("stepDown")]
    void StepDown(Int32 n = 1);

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

    /// <summary>
    /// Checks if the element is valid and reports it if not.
    /// </summary>
    [DomName("reportValidity")]
    Boolean ReportValidity();
}
