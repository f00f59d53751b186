using AngleSharp.Css.Dom;
using AngleSharp.Dom;
using AngleSharp.Html;
using AngleSharp.Html.Dom;
using AngleSharp.Io.Dom;
using AngleSharp.Svg.Dom;
using AngleSharp.Text;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
namespace AngleSharp.Scripting
{
    /// <summary>
    /// An automatic generated script API for AngleSharp.Core.
    /// </summary>
    public static partial class CoreDom
    {
        private static void R46(DomRegistry registry)
        {
            /// <summary>
            /// A type that supports access with a scripting environment.
            /// </summary>
            registry.Type<IHtmlInputElement>("HTMLInputElement")
                .Inherits<IHtmlElement>()
                /// <summary>
                /// Gets whether the element is a candidate for constraint validation.
                /// </summary>
                .Property<Boolean>("willValidate",
                    t => t.WillValidate
                )
                /// <summary>
                /// The validity state of the element.
                /// </summary>
                .Property<IValidityState>("validity",
                    t => t.Validity
                )
                /// <summary>
                /// Gets the error message that would be shown to the user
                /// if the element was to be checked for validity.
                /// </summary>
                .Property<String>("validationMessage",
                    t => t.ValidationMessage
                )
                /// <summary>
                /// Checks if the element has any validity constraints and if so,
                /// checks whether the current value of the element satisfies them.
                /// </summary>
                /// <returns>True if the value satisfies its constraints or is exempt from validation.</returns>
                .Method("checkValidity",
                    (t, a) => t.CheckValidity()
                    , new DomSignature(Array.Empty<Type>())
                )
                /// <summary>
                /// Sets a custom validity message for the element.
                /// If the message is not empty, the element is suffering from a custom validity error.
                /// </summary>
                /// <param name="message">The message.</param>
                .Method("setCustomValidity",
                    (t, a) => t.SetCustomValidity(a.Get<String>(0))
                    , new DomSignature(1, false, typeof(String))
                )
                /// <summary>
                /// Reflects the "autofocus" property.
                /// </summary>
                .Property<Boolean>("autofocus",
                    t => t.Autofocus,
                    (t, v) => t.Autofocus = v
                )
                /// <summary>
                /// Reflects the "accept" property.
                /// </summary>
                .Property<String>("accept",
                    t => t.Accept,
                    (t, v) => t.Accept = v
                )
                /// <summary>
                /// Reflects the "autocomplete" property.
                /// </summary>
                .Property<String>("autocomplete",
                    t => t.Autocomplete,
                    (t, v) => t.Autocomplete = v
                )
                /// <summary>
                /// Gets or sets whether the element is disabled.
                /// </summary>
                .Property<Boolean>("disabled",
                    t => t.IsDisabled,
                    (t, v) => t.IsDisabled = v
                )
                /// <summary>
                /// The form owner of this element.
                /// </summary>
                .Property<IHtmlFormElement>("form",
                    t => t.Form
                )
                /// <summary>
                /// Gets a collection of label elements assigned to this element.
                /// </summary>
                .Property<INodeList>("labels",
                    t => t.Labels
                )
                /// <summary>
                /// Gets a collection of all selected files.
                /// </summary>
                .Property<IFileList>("files",
                    t => t.Files
                )
                /// <summary>
                /// Reflects the "name" property.
                /// </summary>
                .Property<String>("name",
                    t => t.Name,
                    (t, v) => t.Name = v
                )
                /// <summary>
                /// Reflects the "type" property.
                /// </summary>
                .Property<String>("type",
                    t => t.Type,
                    (t, v) => t.Type = v
                )
                /// <summary>
                /// Reflects the "required" property.
                /// </summary>
                .Property<Boolean>("required",
                    t => t.IsRequired,
                    (t, v) => t.IsRequired = v
                )
                /// <summary>
                /// Reflects the "readOnly" property.
                /// </summary>
                .Property<Boolean>("readOnly",
                    t => t.IsReadOnly,
                    (t, v) => t.IsReadOnly = v
                )
                /// <summary>
                /// Reflects the "alt" property.
                /// </summary>
                .Property<String>("alt",
                    t => t.AlternativeText,
                    (t, v) => t.AlternativeText = v
                )
                /// <summary>
                /// Reflects the "src" property.
                /// </summary>
                .Property<String>("src",
                    t => t.Source,
                    (t, v) => t.Source = v
                )
                /// <summary>
                /// Reflects the "max" property.
                /// </summary>
                .Property<String>("max",
                    t => t.Maximum,
                    (t, v) => t.Maximum = v
                )
                /// <summary>
                /// Reflects the "min" property.
                /// </summary>
                .Property<String>("min",
                    t => t.Minimum,
                    (t, v) => t.Minimum = v
                )
                /// <summary>
                /// Reflects the "pattern" property.
                /// </summary>
                .Property<String>("pattern",
                    t => t.Pattern,
                    (t, v) => t.Pattern = v
                )
                /// <summary>
                /// Reflects the "step" property.
                /// </summary>
                .Property<String>("step",
                    t => t.Step,
                    (t, v) => t.Step = v
                )
                /// <summary>
                /// Gets the data list to use for the input.
                /// </summary>
                .Property<IHtmlDataListElement>("list",
                    t => t.List
                )
                /// <summary>
                /// Reflects the "formAction" property.
                /// </summary>
                .Property<String>("formAction",
                    t => t.FormAction,
                    (t, v) => t.FormAction = v
                )
                /// <summary>
                /// Reflects the "formEnctype" property.
                /// </summary>
                .Property<String>("formEnctype",
                    t => t.FormEncType,
                    (t, v) => t.FormEncType = v
                )
                /// <summary>
                /// Reflects the "formMethod" property.
                /// </summary>
                .Property<String>("formMethod",
                    t => t.FormMethod,
                    (t, v) => t.FormMethod = v
                )
                /// <summary>
                /// Reflects the "formNoValidate" property.
                /// </summary>
                .Property<Boolean>("formNoValidate",
                    t => t.FormNoValidate,
                    (t, v) => t.FormNoValidate = v
                )
                /// <summary>
                /// Reflects the "formTarget" property.
                /// </summary>
                .Property<String>("formTarget",
                    t => t.FormTarget,
                    (t, v) => t.FormTarget = v
                )
                /// <summary>
                /// Reflects the "defaultValue" property.
                /// </summary>
                .Property<String>("defaultValue",
                    t => t.DefaultValue,
                    (t, v) => t.DefaultValue = v
                )
                /// <summary>
                /// Reflects the "value" property.
                /// </summary>
                .Property<String>("value",
                    t => t.Value,
                    (t, v) => t.Value = v
                )
                /// <summary>
                /// Gets or sets the value of the input element as a number.
                /// </summary>
                .Property<Double>("valueAsNumber",
                    t => t.ValueAsNumber,
                    (t, v) => t.ValueAsNumber = v
                )
                /// <summary>
                /// Gets or sets the value of the input element as a date.
                /// </summary>
                .Property<DateTime?>("valueAsDate",
                    t => t.ValueAsDate,
                    (t, v) => t.ValueAsDate = v
                )
                /// <summary>
                /// Gets or sets whether the element is in an indeterminate state.
                /// </summary>
                .Property<Boolean>("indeterminate",
                    t => t.IsIndeterminate,
                    (t, v) => t.IsIndeterminate = v
                )
                /// <summary>
                /// Gets or sets whether the element is checked by default.
                /// </summary>
                .Property<Boolean>("defaultChecked",
                    t => t.IsDefaultChecked,
                    (t, v) => t.IsDefaultChecked = v
                )
                /// <summary>
                /// Gets or sets whether the element is checked.
                /// Returns True if both the DOM attribut is set and state is checked,
                /// otherwise returns False.
                /// </summary>
                .Property<Boolean>("checked",
                    t => t.IsChecked,
                    (t, v) => t.IsChecked = v
                )
                /// <summary>
                /// Reflects the "size" property.
                /// </summary>
                .Property<Int32>("size",
                    t => t.Size,
                    (t, v) => t.Size = v
                )
                /// <summary>
                /// Instructs the element that multiple files are accepted.
                /// </summary>
                .Property<Boolean>("multiple",
                    t => t.IsMultiple,
                    (t, v) => t.IsMultiple = v
                )
                /// <summary>
                /// Reflects the "maxLength" property.
                /// </summary>
                .Property<Int32>("maxLength",
                    t => t.MaxLength,
                    (t, v) => t.MaxLength = v
                )
                /// <summary>
                /// Reflects the "minLength" property.
                /// </summary>
                .Property<Int32>("minLength",
                    t => t.MinLength,
                    (t, v) => t.MinLength = v
                )
                /// <summary>
                /// Reflects the "placeholder" property.
                /// </summary>
                .Property<String>("placeholder",
                    t => t.Placeholder,
                    (t, v) => t.Placeholder = v
                )
                /// <summary>
                /// Reflects the "width" property.
                /// </summary>
                .Property<Int32>("width",
                    t => t.DisplayWidth,
                    (t, v) => t.DisplayWidth = v
                )
                /// <summary>
                /// Reflects the "height" property.
                /// </summary>
                .Property<Int32>("height",
                    t => t.DisplayHeight,
                    (t, v) => t.DisplayHeight = v
                )
                /// <summary>
                /// Gets the direction of the selection. If there is no selection, will be None.
                /// </summary>
                .Property<String>("selectionDirection",
                    t => t.SelectionDirection
                )
                /// <summary>
                /// The directionality field name for the element.
                /// </summary>
                .Property<String>("dirName",
                    t => t.DirectionName,
                    (t, v) => t.DirectionName = v
                )
                /// <summary>
                /// The character position where the current selection starts or the cursor is
                /// positioned when there is no selection.
                /// </summary>
                .Property<Int32>("selectionStart",
                    t => t.SelectionStart,
                    (t, v) => t.SelectionStart = v
                )
                /// <summary>
                /// The character position where the current selection ends or the cursor is
                /// positioned when there is no selection.
                /// </summary>
                .Property<Int32>("selectionEnd",
                    t => t.SelectionEnd,
                    (t, v) => t.SelectionEnd = v
                )
                /// <summary>
                /// Tries to increment or decrease the value by the given percentage of the
                /// maximum the distance of the maximum value and minimum. If there is no
                /// step attribute, the result of the reference is used.
                /// </summary>
                /// <param name="n">The percentage value.</param>
                .Method("stepUp",
                    (t, a) => t.StepUp(a.Get<Int32>(0, 1))
                    , new DomSignature(0, false, typeof(Int32))
                )
                /// <summary>
                /// Tries to decrement or increase the value by the given percentage of the
                /// maximum the distance of the maximum value and minimum. If there is no
                /// step attribute, the result of the reference is used.
                /// </summary>
                /// <param name="n">The percentage value.</param>
                .Method("stepDown",
                    (t, a) => t.StepDown(a.Get<Int32>(0, 1))
                    , new DomSignature(0, false, typeof(Int32))
                )
                /// <summary>
                /// Selects all content within the given input element.
                /// </summary>
                .Method("select",
                    (t, a) => t.SelectAll()
                    , new DomSignature(Array.Empty<Type>())
                )
                /// <summary>
                /// Sets the current select to the given values.
                /// </summary>
                /// <param name="start">The start position.</param>
                /// <param name="end">The end position.</param>
                /// <param name="direction">The assumed direction.</param>
                .Method("setSelectionRange",
                    (t, a) => t.Select(a.Get<Int32>(0), a.Get<Int32>(1), a.Get<String>(2, null))
                    , new DomSignature(2, false, typeof(Int32), typeof(Int32), typeof(String))
                )
                /// <summary>
                /// Gets that the element results in an interactive validation error (and maybe
                /// fires an event, too).
                /// </summary>
                /// <returns>True if the value satisfies its constraints or is exempt from validation; otherwise, false.</returns>
                .Method("reportValidity",
                    (t, a) => t.ReportValidity()
                    , new DomSignature(Array.Empty<Type>())
                )
                .Property<IHtmlElement>("popoverTargetElement"
                    , t => t.GetPopoverTargetElement()
                    , (t, v) => t.SetPopoverTargetElement(v)
                )
                .Property<String>("popoverTargetAction"
                    , t => t.GetPopoverTargetAction()
                    , (t, v) => t.SetPopoverTargetAction(v)
                );
        }

        private static void R47(DomRegistry registry)
        {
            /// <summary>
            /// A type that supports access with a scripting environment.
            /// </summary>
            registry.Type<IHtmlKeygenElement>("HTMLKeygenElement")
                .Inherits<IHtmlElement>()
                /// <summary>
                /// Gets whether the element is a candidate for constraint validation.
                /// </summary>
                .Property<Boolean>("willValidate",
                    t => t.WillValidate
                )
                /// <summary>
                /// The validity state of the element.
                /// </summary>
                .Property<IValidityState>("validity",
                    t => t.Validity
                )
                /// <summary>
                /// Gets the error message that would be shown to the user
                /// if the element was to be checked for validity.
                /// </summary>
                .Property<String>("validationMessage",
                    t => t.ValidationMessage
                )
                /// <summary>
                /// Checks if the element has any validity constraints and if so,
                /// checks whether the current value of the element satisfies them.
                /// </summary>
                /// <returns>True if the value satisfies its constraints or is exempt from validation.</returns>
                .Method("checkValidity",
                    (t, a) => t.CheckValidity()
                    , new DomSignature(Array.Empty<Type>())
                )
                /// <summary>
                /// Sets a custom validity message for the element.
                /// If the message is not empty, the element is suffering from a custom validity error.
                /// </summary>
                /// <param name="message">The message.</param>
                .Method("setCustomValidity",
                    (t, a) => t.SetCustomValidity(a.Get<String>(0))
                    , new DomSignature(1, false, typeof(String))
                )
                /// <summary>
                /// Reflects the "autofocus" property.
                /// </summary>
                .Property<Boolean>("autofocus",
                    t => t.Autofocus,
                    (t, v) => t.Autofocus = v
                )
                /// <summary>
                /// Gets a collection of label elements assigned to this element.
                /// </summary>
                .Property<INodeList>("labels",
                    t => t.Labels
                )
                /// <summary>
                /// Gets or sets whether the element is disabled.
                /// </summary>
                .Property<Boolean>("disabled",
                    t => t.IsDisabled,
                    (t, v) => t.IsDisabled = v
                )
                /// <summary>
                /// The form owner of this element.
                /// </summary>
                .Property<IHtmlFormElement>("form",
                    t => t.Form
                )
                /// <summary>
                /// Reflects the "name" property.
                /// </summary>
                .Property<String>("name",
                    t => t.Name,
                    (t, v) => t.Name = v
                )
                /// <summary>
                /// Reflects the "type" property.
                /// </summary>
                .Property<String>("type",
                    t => t.Type
                )
                /// <summary>
                /// Reflects the "keytype" property.
                /// </summary>
                .Property<String>("keytype",
                    t => t.KeyEncryption,
                    (t, v) => t.KeyEncryption = v
                )
                /// <summary>
                /// Reflects the "challenge" property.
                /// </summary>
                .Property<String>("challenge",
                    t => t.Challenge,
                    (t, v) => t.Challenge = v
                );
        }

        private static void R48(DomRegistry registry)
        {
            /// <summary>
            /// A type that supports access with a scripting environment.
            /// </summary>
            registry.Type<IHtmlLabelElement>("HTMLLabelElement")
                .Inherits<IHtmlElement>()
                /// <summary>
                /// Reflects the "form" property.
                /// </summary>
                .Property<IHtmlFormElement>("form",
                    t => t.Form
                )
                /// <summary>
                /// Reflects the "for" property.
                /// </summary>
                .Property<String>("htmlFor",
                    t => t.HtmlFor,
                    (t, v) => t.HtmlFor = v
                )
                /// <summary>
                /// Gets the labelable element that this label labels.
                /// </summary>
                .Property<IHtmlElement>("control",
                    t => t.Control
                );
        }

        private static void R49(DomRegistry registry)
        {
            /// <summary>
            /// A type that supports access with a scripting environment.
            /// </summary>
            registry.Type<IHtmlLegendElement>("HTMLLegendElement")
                .Inherits<IHtmlElement>()
                /// <summary>
                /// Reflects the "form" property.
                /// </summary>
                .Property<IHtmlFormElement>("form",
                    t => t.Form
                );
        }
    }
}
