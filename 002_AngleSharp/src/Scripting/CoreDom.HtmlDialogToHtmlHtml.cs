/*
 * Registers script-facing bindings that expose HTML dialog, div, document, element, embed,
 * fieldset, form-controls-collection, form, head, heading, hr and html interfaces to a DomRegistry
 * under their DOM interface names. Each private method handles one interface with a single fluent
 * chain: Type<T> names it, Inherits links it to its parent registration, and the following
 * Property, Method, Indexer, Collection and NamedIndexer calls attach lambdas that forward to the
 * matching .NET member of the AngleSharp interface. Getters receive the target as t; setters also
 * receive the incoming value v; methods receive t and an argument list a read by position. A null
 * setter or a getter-only overload leaves a property without a setter, and DomSignature describes
 * the parameter types a method accepts.
 */
using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using AngleSharp.Html.Dom;
using System;
using System.Collections.Generic;

namespace AngleSharp.Scripting
{
    public static partial class CoreDom
    {
        /// <summary>
        /// Exposes open and returnValue as read-write properties and show, showModal and close as
        /// methods, each taking at most one positional argument.
        /// </summary>
        private static void R32(DomRegistry registry)
        {
            registry.Type<IHtmlDialogElement>("HTMLDialogElement").Inherits<IHtmlElement>().Property<bool>("open", (t) =>
            {
                return t.Open;
            }, (t, v) =>
            {
                t.Open = v;
            }).Property<string>("returnValue", (t) =>
            {
                return t.ReturnValue;
            }, (t, v) =>
            {
                t.ReturnValue = v;
            }).Method("show", (t, a) =>
            {
                // Argument 0 is read with a null default, so calling show() with no argument
                // passes a null anchor element; the signature's leading 0, unlike the 1 used for
                // setCustomValidity, pairs with that default.
                t.Show(a.Get<IElement>(0, null));
            }, new DomSignature(0, false, new Type[] { typeof(IElement) })).Method("showModal", (t, a) =>
            {
                t.ShowModal(a.Get<IElement>(0, null));
            }, new DomSignature(0, false, new Type[] { typeof(IElement) })).Method("close", (t, a) =>
            {
                // close() with no argument forwards a null return value rather than an empty
                // string.
                t.Close(a.Get<String>(0, null));
            }, new DomSignature(0, false, new Type[] { typeof(String) }));
        }

        /// <summary>
        /// Only the name and the parent link are registered here; every script-visible member comes
        /// from the HTMLElement registration it inherits.
        /// </summary>
        private static void R33(DomRegistry registry)
        {
            registry.Type<IHtmlDivElement>("HTMLDivElement").Inherits<IHtmlElement>();
        }

        /// <summary>
        /// Inherits the generic IDocument registration, not IHtmlElement, because a document is not
        /// an element.
        /// </summary>
        private static void R34(DomRegistry registry)
        {
            registry.Type<IHtmlDocument>("HTMLDocument").Inherits<IDocument>();
        }

        /// <summary>
        /// The largest chain in this file: besides plain read-write properties it mixes in
        /// IGlobalEventHandlers, registers read-only members and registers dropzone through
        /// ForwardingProperty with the member name value instead of with a setter lambda.
        /// </summary>
        private static void R35(DomRegistry registry)
        {
            // Includes attaches the members registered for IGlobalEventHandlers to HTMLElement on
            // top of what it inherits from IElement.
            registry.Type<IHtmlElement>("HTMLElement").Inherits<IElement>().Includes<IGlobalEventHandlers>().Property<string>("lang", (t) =>
            {
                return t.Language;
            }, (t, v) =>
            {
                t.Language = v;
            }).Property<string>("title", (t) =>
            {
                return t.Title;
            }, (t, v) =>
            {
                t.Title = v;
            }).Property<string>("dir", (t) =>
            {
                return t.Direction;
            }, (t, v) =>
            {
                t.Direction = v;
            }).Property<IStringMap>("dataset", (t) =>
            {
                // Passing null as the setter makes dataset read-only, and the SameObject flag
                // marks the getter as handing back the same map object on each read.
                return t.Dataset;
            }, null, DomPropertyFlags.SameObject).Property<bool>("translate", (t) =>
            {
                return t.IsTranslated;
            }, (t, v) =>
            {
                t.IsTranslated = v;
            }).Property<int>("tabIndex", (t) =>
            {
                return t.TabIndex;
            }, (t, v) =>
            {
                t.TabIndex = v;
            }).Property<bool>("spellcheck", (t) =>
            {
                return t.IsSpellChecked;
            }, (t, v) =>
            {
                t.IsSpellChecked = v;
            }).Property<string>("contentEditable", (t) =>
            {
                return t.ContentEditable;
            }, (t, v) =>
            {
                t.ContentEditable = v;
            }).Property<bool>("isContentEditable", (t) =>
            {
                // Registered with a getter only, so isContentEditable reports the computed state
                // while contentEditable above stays writable.
                return t.IsContentEditable;
            }).Property<bool>("hidden", (t) =>
            {
                return t.IsHidden;
            }, (t, v) =>
            {
                t.IsHidden = v;
            }).Property<bool>("draggable", (t) =>
            {
                return t.IsDraggable;
            }, (t, v) =>
            {
                t.IsDraggable = v;
            }).Property<string>("accessKey", (t) =>
            {
                return t.AccessKey;
            }, (t, v) =>
            {
                t.AccessKey = v;
            }).Property<string>("accessKeyLabel", (t) =>
            {
                return t.AccessKeyLabel;
            }).Property<IHtmlMenuElement>("contextMenu", (t) =>
            {
                return t.ContextMenu;
            }, (t, v) =>
            {
                t.ContextMenu = v;
            }).ForwardingProperty<ISettableTokenList>("dropzone" ,(t) => t.DropZone, "value").Method("click", (t, a) =>
            {
                t.DoClick();
            }, new DomSignature(Array.Empty<Type>())).Method("focus", (t, a) =>
            {
                t.DoFocus();
            }, new DomSignature(Array.Empty<Type>())).Method("blur", (t, a) =>
            {
                t.DoBlur();
            }, new DomSignature(Array.Empty<Type>())).Method("forceSpellCheck", (t, a) =>
            {
                t.DoSpellCheck();
            }, new DomSignature(Array.Empty<Type>())).Method("attachInternals", (t, a) =>
            {
                // Unlike click, focus or blur, this lambda returns a value, so the script caller
                // gets the result of AttachInternals.
                return t.AttachInternals();
            }, new DomSignature(Array.Empty<Type>())).Property<string>("popover", (t) =>
            {
                // popover is backed by GetPopover and SetPopover calls rather than by a .NET
                // property.
                return t.GetPopover();
            }, (t, v) =>
            {
                t.SetPopover(v);
            }).Method("showPopover", (t, a) =>
            {
                t.ShowPopover();
            }, new DomSignature(Array.Empty<Type>())).Method("hidePopover", (t, a) =>
            {
                t.HidePopover();
            }, new DomSignature(Array.Empty<Type>())).Method("togglePopover", (t, a) =>
            {
                // The argument is a nullable bool defaulting to null, so togglePopover() with no
                // argument forwards null to TogglePopover, while true or false are passed through;
                // its result is returned to the caller.
                return t.TogglePopover(a.Get<Boolean?>(0, null));
            }, new DomSignature(0, false, new Type[] { typeof(Boolean?) }));
        }

        private static void R36(DomRegistry registry)
        {
            // width and height are exposed as strings, mapping to the DisplayWidth and
            // DisplayHeight members, not to numbers.
            registry.Type<IHtmlEmbedElement>("HTMLEmbedElement").Inherits<IHtmlElement>().Property<string>("src", (t) =>
            {
                return t.Source;
            }, (t, v) =>
            {
                t.Source = v;
            }).Property<string>("type", (t) =>
            {
                return t.Type;
            }, (t, v) =>
            {
                t.Type = v;
            }).Property<string>("width", (t) =>
            {
                return t.DisplayWidth;
            }, (t, v) =>
            {
                t.DisplayWidth = v;
            }).Property<string>("height", (t) =>
            {
                return t.DisplayHeight;
            }, (t, v) =>
            {
                t.DisplayHeight = v;
            });
        }

        private static void R37(DomRegistry registry)
        {
            // willValidate, validity and validationMessage are getter-only; the
            // constraint-validation state can change only through setCustomValidity or
            // checkValidity below.
            registry.Type<IHtmlFieldSetElement>("HTMLFieldSetElement").Inherits<IHtmlElement>().Property<bool>("willValidate", (t) =>
            {
                return t.WillValidate;
            }).Property<IValidityState>("validity", (t) =>
            {
                return t.Validity;
            }).Property<string>("validationMessage", (t) =>
            {
                return t.ValidationMessage;
            }).Method("checkValidity", (t, a) =>
            {
                return t.CheckValidity();
            }, new DomSignature(Array.Empty<Type>())).Method("setCustomValidity", (t, a) =>
            {
                // This signature declares one required argument and the read has no default, in
                // contrast to the optional arguments elsewhere in this file.
                t.SetCustomValidity(a.Get<String>(0));
            }, new DomSignature(1, false, new Type[] { typeof(String) })).Property<bool>("disabled", (t) =>
            {
                return t.IsDisabled;
            }, (t, v) =>
            {
                t.IsDisabled = v;
            }).Property<IHtmlFormElement>("form", (t) =>
            {
                return t.Form;
            }).Property<string>("name", (t) =>
            {
                return t.Name;
            }, (t, v) =>
            {
                t.Name = v;
            }).Property<string>("type", (t) =>
            {
                // type is read-only on fieldsets, unlike name above it.
                return t.Type;
            }).Property<IHtmlFormControlsCollection>("elements", (t) =>
            {
                // elements is read-only and flagged SameObject, like dataset.
                return t.Elements;
            }, null, DomPropertyFlags.SameObject);
        }

        private static void R38(DomRegistry registry)
        {
            // Positional access is registered twice, once as an indexer and once through
            // Collection together with Length, and both use the same lookup.
            registry.Type<IHtmlFormControlsCollection>("HTMLFormControlsCollection").Inherits<IHtmlCollection<IHtmlElement>>().Indexer((t, i) =>
            {
                // The cast makes the lookup go through the IReadOnlyList<IHtmlElement> integer
                // indexer; the named indexer below casts to IHtmlCollection<IHtmlElement> instead
                // to reach the string-keyed one.
                return ((IReadOnlyList<IHtmlElement>)t)[i];
            }).Collection((t) =>
            {
                return t.Length;
            }, (t, i) =>
            {
                return ((IReadOnlyList<IHtmlElement>)t)[i];
            }).NamedIndexer<IHtmlElement>((t, n) =>
            {
                // The null second argument leaves the named indexer without a setter, so named
                // lookups can only be read.
                return ((IHtmlCollection<IHtmlElement>)t)[n];
            }, null);
        }

        private static void R39(DomRegistry registry)
        {
            // Besides the form's attributes and actions, the chain makes the form itself indexable
            // by position and by name, directly through its own indexers.
            registry.Type<IHtmlFormElement>("HTMLFormElement").Inherits<IHtmlElement>().Property<string>("acceptCharset", (t) =>
            {
                return t.AcceptCharset;
            }, (t, v) =>
            {
                t.AcceptCharset = v;
            }).Property<string>("action", (t) =>
            {
                return t.Action;
            }, (t, v) =>
            {
                t.Action = v;
            }).Property<string>("autocomplete", (t) =>
            {
                return t.Autocomplete;
            }, (t, v) =>
            {
                t.Autocomplete = v;
            }).Property<string>("enctype", (t) =>
            {
                return t.Enctype;
            }, (t, v) =>
            {
                t.Enctype = v;
            }).Property<string>("encoding", (t) =>
            {
                return t.Encoding;
            }, (t, v) =>
            {
                t.Encoding = v;
            }).Property<string>("method", (t) =>
            {
                return t.Method;
            }, (t, v) =>
            {
                t.Method = v;
            }).Property<string>("name", (t) =>
            {
                return t.Name;
            }, (t, v) =>
            {
                t.Name = v;
            }).Property<bool>("noValidate", (t) =>
            {
                return t.NoValidate;
            }, (t, v) =>
            {
                t.NoValidate = v;
            }).Property<string>("target", (t) =>
            {
                return t.Target;
            }, (t, v) =>
            {
                t.Target = v;
            }).Property<int>("length", (t) =>
            {
                // length is getter-only, and the same Length value bounds the Collection
                // registration further down.
                return t.Length;
            }).Property<IHtmlFormControlsCollection>("elements", (t) =>
            {
                return t.Elements;
            }, null, DomPropertyFlags.SameObject).Method("submit", (t, a) =>
            {
                // SubmitAsync is returned as is, so the script side receives the task object
                // rather than waiting for submission to finish.
                return t.SubmitAsync();
            }, new DomSignature(Array.Empty<Type>())).Method("reset", (t, a) =>
            {
                t.Reset();
            }, new DomSignature(Array.Empty<Type>())).Method("checkValidity", (t, a) =>
            {
                return t.CheckValidity();
            }, new DomSignature(Array.Empty<Type>())).Method("reportValidity", (t, a) =>
            {
                return t.ReportValidity();
            }, new DomSignature(Array.Empty<Type>())).Method("requestAutocomplete", (t, a) =>
            {
                t.RequestAutocomplete();
            }, new DomSignature(Array.Empty<Type>())).Method("requestSubmit", (t, a) =>
            {
                // The submitter argument is optional; omitting it forwards null to RequestSubmit.
                t.RequestSubmit(a.Get<IHtmlElement>(0, null));
            }, new DomSignature(0, false, new Type[] { typeof(IHtmlElement) })).Indexer((t, i) =>
            {
                // Uses the form's own integer indexer directly, with no cast as in the controls
                // collection.
                return t[i];
            }).Collection((t) =>
            {
                return t.Length;
            }, (t, i) =>
            {
                return t[i];
            }).NamedIndexer<IElement>((t, n) =>
            {
                // Named lookups are typed as IElement here, whereas the controls collection
                // registers IHtmlElement; the null again leaves no setter.
                return t[n];
            }, null);
        }

        /// <summary>
        /// Like the div, head and heading and hr below have no members of their own beyond what
        /// HTMLElement provides.
        /// </summary>
        private static void R40(DomRegistry registry)
        {
            registry.Type<IHtmlHeadElement>("HTMLHeadElement").Inherits<IHtmlElement>();
        }

        private static void R41(DomRegistry registry)
        {
            registry.Type<IHtmlHeadingElement>("HTMLHeadingElement").Inherits<IHtmlElement>();
        }

        private static void R42(DomRegistry registry)
        {
            registry.Type<IHtmlHrElement>("HTMLHRElement").Inherits<IHtmlElement>();
        }

        private static void R43(DomRegistry registry)
        {
            // manifest is the only member added to HTMLElement, and it can be read and written.
            registry.Type<IHtmlHtmlElement>("HTMLHtmlElement").Inherits<IHtmlElement>().Property<string>("manifest", (t) =>
            {
                return t.Manifest;
            }, (t, v) =>
            {
                t.Manifest = v;
            });
        }
    }
}
