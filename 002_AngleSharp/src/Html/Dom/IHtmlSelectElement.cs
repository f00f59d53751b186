namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;
using System.Runtime.CompilerServices;

/// <summary>
/// The select element.
/// </summary>
[DomName("HTMLSelectElement")]
public interface IHtmlSelectElement : IHtmlElement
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
    /// Gets or sets the value.
    /// </summary>
    [DomName("value")]
    String? Value { get; set; }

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
    /// Gets the selected options.
    /// </summary>
    [DomName("selectedOptions")]
    [DomSameObject]
    IHtmlCollection<IHtmlOptionElement> SelectedOptions { get; }

    /// <summary>
    /// Gets or sets the size.
    /// </summary>
    [DomName("size")]
    Int32 Size { get; set; }

    /// <summary>
    /// Gets the options.
    /// </summary>
    [DomName("options")]
    [DomSameObject]
    IHtmlOptionsCollection Options { get; }

    /// <summary>
    /// Gets the number of entries.
    /// </summary>
    [DomName("length")]
    Int32 Length { get; }

    /// <summary>
    /// Gets or sets the multiple flag.
    /// </summary>
    [DomName("multiple")]
    Boolean IsMultiple { get; set; }

    /// <summary>
    /// Gets the selected index.
    /// </summary>
    [DomName("selectedIndex")]
    Int32 SelectedIndex { get; }

    /// <summary>
    /// Gets the option at the given index.
    /// </summary>
    [IndexerName("Option")]
    IHtmlOptionElement? this[Int32 index] { get; }

    /// <summary>
    /// Returns the option at the given index.
    /// </summary>
    [DomName("item")]
    IHtmlOptionElement? Item(Int32 index);

    /// <summary>
    /// Adds the option before the given element.
    /// </summary>
    [DomName("add")]
    void AddOption(IHtmlOptionElement element, IHtmlElement? before = null);

    /// <summary>
    /// Adds the option group before the given element.
    /// </summary>
    [DomName("add")]
    void AddOption(IHtmlOptionsGroupElement element, IHtmlElement? before = null);
}
