namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;
using System.Threading.Tasks;

/// <summary>
/// The form element.
/// </summary>
[DomName("HTMLFormElement")]
public interface IHtmlFormElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the accept charset.
    /// </summary>
    [DomName("acceptCharset")]
    String? AcceptCharset { get; set; }

    /// <summary>
    /// Gets or sets the action.
    /// </summary>
    [DomName("action")]
    String Action { get; set; }

    /// <summary>
    /// Gets or sets the autocomplete.
    /// </summary>
    [DomName("autocomplete")]
    String? Autocomplete { get; set; }

    /// <summary>
    /// Gets or sets the encoding type of the submission.
    /// </summary>
    [DomName("enctype")]
    String Enctype { get; set; }

    /// <summary>
    /// Gets or sets the encoding.
    /// </summary>
    [DomName("encoding")]
    String Encoding { get; set; }

    /// <summary>
    /// Gets or sets the method.
    /// </summary>
    [DomName("method")]
    String Method { get; set; }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    [DomName("name")]
    String? Name { get; set; }

    /// <summary>
    /// Gets or sets the no validate flag.
    /// </summary>
    [DomName("noValidate")]
    Boolean NoValidate { get; set; }

    /// <summary>
    /// Gets or sets the target.
    /// </summary>
    [DomName("target")]
    String? Target { get; set; }

    /// <summary>
    /// Gets the number of entries.
    /// </summary>
    [DomName("length")]
    Int32 Length { get; }

    /// <summary>
    /// Gets the elements.
    /// </summary>
    [DomName("elements")]
    [DomSameObject]
    IHtmlFormControlsCollection Elements { get; }

    /// <summary>
    /// Gets the control at the given index.
    /// </summary>
    [DomName("item")]
    IElement? this[Int32 index] { get; }

    /// <summary>
    /// Gets the control with the given name.
    /// </summary>
    [DomName("namedItem")]
    IElement? this[String name] { get; }

    /// <summary>
    /// Submits the form.
    /// </summary>
    [DomName("submit")]
    Task SubmitAsync();

    /// <summary>
    /// Resets the controls of the form.
    /// </summary>
    [DomName("reset")]
    void Reset();

    /// <summary>
    /// Checks if all controls are valid.
    /// </summary>
    [DomName("checkValidity")]
    Boolean CheckValidity();

    /// <summary>
    /// Checks if all controls are valid and reports the invalid ones.
    /// </summary>
    [DomName("reportValidity")]
    Boolean ReportValidity();

    /// <summary>
    /// Asks the user agent to fill in the controls.
    /// </summary>
    [DomName("requestAutocomplete")]
    void RequestAutocomplete();

    /// <summary>
    /// Submits the form like the given submitter does.
    /// </summary>
    [DomName("requestSubmit")]
    void RequestSubmit(IHtmlElement? submitter = null);
}
