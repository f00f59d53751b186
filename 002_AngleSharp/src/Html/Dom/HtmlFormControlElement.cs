namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using System;
using System.Linq;

/// <summary>
/// The base of the listed elements of a form (button, fieldset, input, keygen, object, output,
/// select and textarea): their form owner, name and disabled state, and constraint validation.
/// </summary>
abstract class HtmlFormControlElement(Document owner, String localName, String? prefix, NodeFlags flags)
    : HtmlElement(owner, localName, prefix, flags)
{
    private String _customError = String.Empty;

    public IHtmlFormElement? Form => HtmlFormElement.GetOwner(this);
    public String? Name { get => GetString("name"); set => SetString("name", value); }
    public Boolean IsDisabled { get => HasAttribute("disabled"); set => SetBooleanAttribute("disabled", value); }
    public Boolean Autofocus { get => HasAttribute("autofocus"); set => SetBooleanAttribute("autofocus", value); }
    public INodeList Labels => HtmlLabelElement.GetLabels(this);

    /// <summary>
    /// Gets if the element is a candidate for constraint validation: not barred by its kind or
    /// state, not disabled and not in a datalist.
    /// </summary>
    public Boolean WillValidate => !IsBarred && !IsDisabled && !GetAncestors().OfType<HtmlDataListElement>().Any();

    public IValidityState Validity => new ElementInternals.ValidityView(ValidityFlags);

    public String? ValidationMessage => WillValidate && ValidityFlags != ValidityStateFlags.None ?
        (_customError.Length > 0 ? _customError : ValidityFlags.ToString()) : String.Empty;

    /// <summary>
    /// Checks the constraints; an invalid candidate fires a cancelable invalid event.
    /// </summary>
    public Boolean CheckValidity()
    {
        if (WillValidate && ValidityFlags != ValidityStateFlags.None)
        {
            Dispatch(new Event("invalid", false, true));
            return false;
        }

        return true;
    }

    /// <summary>
    /// Checks the constraints; there is no user to report a problem to.
    /// </summary>
    public Boolean ReportValidity() => CheckValidity();

    public void SetCustomValidity(String error) => _customError = error ?? String.Empty;

    /// <summary>
    /// Gets if the kind or state of the element bars it from constraint validation.
    /// </summary>
    protected virtual Boolean IsBarred => false;

    /// <summary>
    /// Gets the constraints that the value of the element breaks.
    /// </summary>
    protected virtual ValidityStateFlags Constraints => ValidityStateFlags.None;

    /// <summary>
    /// Resets the value and state of the element, as its form's reset does.
    /// </summary>
    internal virtual void Reset()
    {
    }

    private ValidityStateFlags ValidityFlags => Constraints | (_customError.Length > 0 ? ValidityStateFlags.CustomError : ValidityStateFlags.None);
}
