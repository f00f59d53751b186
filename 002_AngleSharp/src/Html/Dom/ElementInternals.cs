namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// The form and state members of a custom element, as handed out by attachInternals.
/// </summary>
[DomName("ElementInternals")]
public sealed class ElementInternals
{
    /// <summary>
    /// The validity view of the flags set by SetValidity.
    /// </summary>
    internal sealed class ValidityView : IValidityState
    {
        private readonly ValidityStateFlags _flags;

        public ValidityView(ValidityStateFlags flags) => _flags = flags;

        public Boolean IsValueMissing => _flags.HasFlag(ValidityStateFlags.ValueMissing);
        public Boolean IsTypeMismatch => _flags.HasFlag(ValidityStateFlags.TypeMismatch);
        public Boolean IsPatternMismatch => _flags.HasFlag(ValidityStateFlags.PatternMismatch);
        public Boolean IsTooLong => _flags.HasFlag(ValidityStateFlags.TooLong);
        public Boolean IsTooShort => _flags.HasFlag(ValidityStateFlags.TooShort);
        public Boolean IsBadInput => _flags.HasFlag(ValidityStateFlags.BadInput);
        public Boolean IsRangeUnderflow => _flags.HasFlag(ValidityStateFlags.RangeUnderflow);
        public Boolean IsRangeOverflow => _flags.HasFlag(ValidityStateFlags.RangeOverflow);
        public Boolean IsStepMismatch => _flags.HasFlag(ValidityStateFlags.StepMismatch);
        public Boolean IsCustomError => _flags.HasFlag(ValidityStateFlags.CustomError);
        public Boolean IsValid => _flags == ValidityStateFlags.None;
    }

    private readonly IHtmlElement _host;
    private ValidityStateFlags _flags;

    /// <summary>
    /// Creates the internals of the given custom element.
    /// </summary>
    /// <param name="host">The custom element.</param>
    public ElementInternals(IHtmlElement host)
    {
        _host = host;
    }

    /// <summary>
    /// Gets the form that the element belongs to, its nearest form ancestor.
    /// </summary>
    [DomName("form")]
    public IHtmlFormElement? Form
    {
        get
        {
            var parent = _host.ParentElement;

            while (parent != null && parent is not IHtmlFormElement)
            {
                parent = parent.ParentElement;
            }

            return parent as IHtmlFormElement;
        }
    }

    /// <summary>
    /// Gets the shadow root of the element, if it has one.
    /// </summary>
    [DomName("shadowRoot")]
    public IShadowRoot? ShadowRoot => _host.GetShadowRoot();

    /// <summary>
    /// Gets the custom states of the element.
    /// </summary>
    [DomName("states")]
    public CustomStateSet States { get; } = new CustomStateSet();

    /// <summary>
    /// Gets the validity of the element, as set by SetValidity.
    /// </summary>
    [DomName("validity")]
    public IValidityState Validity => new ValidityView(_flags);

    /// <summary>
    /// Gets the message shown when the element is invalid.
    /// </summary>
    [DomName("validationMessage")]
    public String ValidationMessage { get; private set; } = String.Empty;

    /// <summary>
    /// Gets if the element takes part in the validation of its form: it does unless disabled.
    /// </summary>
    [DomName("willValidate")]
    public Boolean WillValidate => !_host.HasAttribute("disabled");

    /// <summary>
    /// Gets the value that the element submits with its form.
    /// </summary>
    internal String? FormValue { get; private set; }

    /// <summary>
    /// Gets the state to restore the element with.
    /// </summary>
    internal String? FormState { get; private set; }

    /// <summary>
    /// Sets the value that the element submits and its state to restore.
    /// </summary>
    /// <param name="value">The submitted value.</param>
    /// <param name="state">The state to restore, by default the value.</param>
    [DomName("setFormValue")]
    public void SetFormValue(String? value, String? state = null)
    {
        FormValue = value;
        FormState = state ?? value;
    }

    /// <summary>
    /// Sets the validity problems of the element and the message that explains them.
    /// </summary>
    /// <param name="flags">The problems, none if left out.</param>
    /// <param name="message">The message, required when there is a problem.</param>
    /// <param name="anchor">The element to point at when reporting.</param>
    [DomName("setValidity")]
    public void SetValidity(ValidityStateFlags? flags = null, String? message = null, IHtmlElement? anchor = null)
    {
        _flags = flags ?? ValidityStateFlags.None;

        if (_flags != ValidityStateFlags.None && String.IsNullOrEmpty(message))
        {
            throw new ArgumentException("A message is required when a validity flag is set.", nameof(message));
        }

        ValidationMessage = _flags == ValidityStateFlags.None ? String.Empty : message!;
    }

    /// <summary>
    /// Checks if the element is valid.
    /// </summary>
    [DomName("checkValidity")]
    public Boolean CheckValidity() => !WillValidate || _flags == ValidityStateFlags.None;

    /// <summary>
    /// Checks if the element is valid; there is no user to report to.
    /// </summary>
    [DomName("reportValidity")]
    public Boolean ReportValidity() => CheckValidity();
}
