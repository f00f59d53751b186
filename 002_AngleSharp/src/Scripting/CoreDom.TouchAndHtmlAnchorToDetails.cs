/*
 * Registers script-facing bindings on a DomRegistry for a run of DOM interfaces: touch lists,
 * touch points, and a set of HTML elements from anchor to details. Each method starts with
 * Type<T>, which pairs a .NET interface with its script-visible name. It then chains Inherits for
 * the base interface, Includes for shared member sets, and Property and Method calls. These calls
 * map script names, such as rel or hreflang, onto the interface's own members, such as Relation or
 * TargetLanguage. Properties given only a getter lambda have no setter registered. Methods read
 * positional arguments from the bag a by index, and their parameter types are declared in a
 * DomSignature.
 */
namespace AngleSharp.Scripting
{
    using System;

    public static partial class CoreDom
    {
        /// <summary>
        /// Binds the touch list so scripts can reach its entries through an item call, bracket
        /// indexing, or iteration.
        /// </summary>
        static void R18(DomRegistry registry)
        {
            // The item method, the indexer and the collection accessor all read entries through
            // t[i]. The length property and the collection count both come from t.Length, so the
            // four access paths always agree. item reads its index as an int from argument 0.
            registry.Type<AngleSharp.Html.Dom.Events.ITouchList>("TouchList")
                .Property<int>("length", t => t.Length)
                .Method("item", (t, a) => t[a.Get<int>(0)], new DomSignature(1, false, new Type[] { typeof(int) }))
                .Indexer((t, i) => t[i])
                .Collection(t => t.Length, (t, i) => t[i]);
        }

        /// <summary>
        /// Binds a single touch point as read-only data.
        /// </summary>
        static void R19(DomRegistry registry)
        {
            // The script name identifier maps to the .NET Id member. Every coordinate pair is
            // passed through unchanged as int.
            registry.Type<AngleSharp.Html.Dom.Events.ITouchPoint>("Touch")
                .Property<int>("identifier", t => t.Id)
                .Property<AngleSharp.Dom.IEventTarget>("target", t => t.Target)
                .Property<int>("screenX", t => t.ScreenX)
                .Property<int>("screenY", t => t.ScreenY)
                .Property<int>("clientX", t => t.ClientX)
                .Property<int>("clientY", t => t.ClientY)
                .Property<int>("pageX", t => t.PageX)
                .Property<int>("pageY", t => t.PageY);
        }

        /// <summary>
        /// Binds the anchor element, layering its link attributes on the shared URL members it gets
        /// from Includes.
        /// </summary>
        static void R20(DomRegistry registry)
        {
            // The script names rel and hreflang map to Relation and TargetLanguage. ping, relList
            // and text get only a getter. relList also carries the SameObject flag with an
            // explicit null setter. toString takes no arguments, as its empty signature shows, and
            // returns t.ToString().
            registry.Type<AngleSharp.Html.Dom.IHtmlAnchorElement>("HTMLAnchorElement")
                .Inherits<AngleSharp.Html.Dom.IHtmlElement>()
                .Includes<AngleSharp.Dom.IUrlUtilities>()
                .Property<string>("target", t => t.Target, (t, v) => t.Target = v)
                .Property<string>("download", t => t.Download, (t, v) => t.Download = v)
                .Property<AngleSharp.Dom.ISettableTokenList>("ping", t => t.Ping)
                .Property<string>("rel", t => t.Relation, (t, v) => t.Relation = v)
                .Property<AngleSharp.Dom.ITokenList>("relList", t => t.RelationList, null, DomPropertyFlags.SameObject)
                .Property<string>("hreflang", t => t.TargetLanguage, (t, v) => t.TargetLanguage = v)
                .Property<string>("type", t => t.Type, (t, v) => t.Type = v)
                .Property<string>("text", t => t.Text)
                .Method("toString", (t, a) => t.ToString(), new DomSignature(Array.Empty<Type>()));
        }

        /// <summary>
        /// Binds the area element. It mirrors the anchor binding and adds alt, coords and shape,
        /// but it has no text property.
        /// </summary>
        static void R21(DomRegistry registry)
        {
            // The script names alt and coords map to AlternativeText and Coordinates. The rest
            // follows the anchor mapping, including the getter-only ping and relList.
            registry.Type<AngleSharp.Html.Dom.IHtmlAreaElement>("HTMLAreaElement")
                .Inherits<AngleSharp.Html.Dom.IHtmlElement>()
                .Includes<AngleSharp.Dom.IUrlUtilities>()
                .Property<string>("alt", t => t.AlternativeText, (t, v) => t.AlternativeText = v)
                .Property<string>("coords", t => t.Coordinates, (t, v) => t.Coordinates = v)
                .Property<string>("shape", t => t.Shape, (t, v) => t.Shape = v)
                .Property<string>("target", t => t.Target, (t, v) => t.Target = v)
                .Property<string>("download", t => t.Download, (t, v) => t.Download = v)
                .Property<AngleSharp.Dom.ISettableTokenList>("ping", t => t.Ping)
                .Property<string>("rel", t => t.Relation, (t, v) => t.Relation = v)
                .Property<AngleSharp.Dom.ITokenList>("relList", t => t.RelationList, null, DomPropertyFlags.SameObject)
                .Property<string>("hreflang", t => t.TargetLanguage, (t, v) => t.TargetLanguage = v)
                .Property<string>("type", t => t.Type, (t, v) => t.Type = v)
                .Method("toString", (t, a) => t.ToString(), new DomSignature(Array.Empty<Type>()));
        }

        /// <summary>
        /// Binds the audio element, which adds no members of its own.
        /// </summary>
        static void R22(DomRegistry registry)
        {
            // Every script member comes from the media element base named in Inherits.
            registry.Type<AngleSharp.Html.Dom.IHtmlAudioElement>("HTMLAudioElement")
                .Inherits<AngleSharp.Html.Dom.IHtmlMediaElement>();
        }

        /// <summary>
        /// Binds the base element's href and target, both writable.
        /// </summary>
        static void R23(DomRegistry registry)
        {
            registry.Type<AngleSharp.Html.Dom.IHtmlBaseElement>("HTMLBaseElement")
                .Inherits<AngleSharp.Html.Dom.IHtmlElement>()
                .Property<string>("href", t => t.Href, (t, v) => t.Href = v)
                .Property<string>("target", t => t.Target, (t, v) => t.Target = v);
        }

        /// <summary>
        /// Binds the body element, which exposes the window-level event handler members through
        /// Includes.
        /// </summary>
        static void R24(DomRegistry registry)
        {
            registry.Type<AngleSharp.Html.Dom.IHtmlBodyElement>("HTMLBodyElement")
                .Inherits<AngleSharp.Html.Dom.IHtmlElement>()
                .Includes<AngleSharp.Dom.Events.IWindowEventHandlers>();
        }

        /// <summary>
        /// The .NET interface IHtmlBreakRowElement is exposed to scripts under the name
        /// HTMLBRElement.
        /// </summary>
        static void R25(DomRegistry registry)
        {
            registry.Type<AngleSharp.Html.Dom.IHtmlBreakRowElement>("HTMLBRElement")
                .Inherits<AngleSharp.Html.Dom.IHtmlElement>();
        }

        /// <summary>
        /// Binds the button element: its form-validation members, its form-override attributes, and
        /// its popover target.
        /// </summary>
        static void R26(DomRegistry registry)
        {
            // Validation state (willValidate, validity, validationMessage), form and labels are
            // getter-only. setCustomValidity reads one string argument. The script name disabled
            // maps to IsDisabled. The two popover properties are not read from the interface. They
            // go through the static HtmlButtonPopoverMemberExtensions get and set methods, passing
            // the button as the first argument.
            registry.Type<AngleSharp.Html.Dom.IHtmlButtonElement>("HTMLButtonElement")
                .Inherits<AngleSharp.Html.Dom.IHtmlElement>()
                .Property<bool>("willValidate", t => t.WillValidate)
                .Property<AngleSharp.Html.Dom.IValidityState>("validity", t => t.Validity)
                .Property<string>("validationMessage", t => t.ValidationMessage)
                .Method("checkValidity", (t, a) => t.CheckValidity(), new DomSignature(Array.Empty<Type>()))
                .Method("setCustomValidity", (t, a) => t.SetCustomValidity(a.Get<string>(0)), new DomSignature(1, false, new Type[] { typeof(string) }))
                .Property<bool>("autofocus", t => t.Autofocus, (t, v) => t.Autofocus = v)
                .Property<bool>("disabled", t => t.IsDisabled, (t, v) => t.IsDisabled = v)
                .Property<AngleSharp.Html.Dom.IHtmlFormElement>("form", t => t.Form)
                .Property<AngleSharp.Dom.INodeList>("labels", t => t.Labels)
                .Property<string>("name", t => t.Name, (t, v) => t.Name = v)
                .Property<string>("type", t => t.Type, (t, v) => t.Type = v)
                .Property<string>("value", t => t.Value, (t, v) => t.Value = v)
                .Property<string>("formAction", t => t.FormAction, (t, v) => t.FormAction = v)
                .Property<string>("formEnctype", t => t.FormEncType, (t, v) => t.FormEncType = v)
                .Property<string>("formMethod", t => t.FormMethod, (t, v) => t.FormMethod = v)
                .Property<bool>("formNoValidate", t => t.FormNoValidate, (t, v) => t.FormNoValidate = v)
                .Property<string>("formTarget", t => t.FormTarget, (t, v) => t.FormTarget = v)
                .Property<AngleSharp.Html.Dom.IHtmlElement>("popoverTargetElement", t => AngleSharp.Html.Dom.HtmlButtonPopoverMemberExtensions.GetPopoverTargetElement(t), (t, v) => AngleSharp.Html.Dom.HtmlButtonPopoverMemberExtensions.SetPopoverTargetElement(t, v))
                .Property<string>("popoverTargetAction", t => AngleSharp.Html.Dom.HtmlButtonPopoverMemberExtensions.GetPopoverTargetAction(t), (t, v) => AngleSharp.Html.Dom.HtmlButtonPopoverMemberExtensions.SetPopoverTargetAction(t, v));
        }

        /// <summary>
        /// Binds the canvas element's size and its export and rendering-context methods.
        /// </summary>
        static void R27(DomRegistry registry)
        {
            // toDataURL's signature starts with 0 although it lists a string type. The call reads
            // argument 0 with a null fallback, so a script can call it with no arguments and
            // ToDataUrl receives null. toBlob likewise has 1 first, matching its required
            // Action<Stream> callback, and its type string falls back to null. The script name
            // probablySupportsContext calls IsSupportingContext.
            registry.Type<AngleSharp.Html.Dom.IHtmlCanvasElement>("HTMLCanvasElement")
                .Inherits<AngleSharp.Html.Dom.IHtmlElement>()
                .Property<int>("width", t => t.Width, (t, v) => t.Width = v)
                .Property<int>("height", t => t.Height, (t, v) => t.Height = v)
                .Method("toDataURL", (t, a) => t.ToDataUrl(a.Get<string>(0, null)), new DomSignature(0, false, new Type[] { typeof(string) }))
                .Method("toBlob", (t, a) => t.ToBlob(a.Get<System.Action<System.IO.Stream>>(0), a.Get<string>(1, null)), new DomSignature(1, false, new Type[] { typeof(System.Action<System.IO.Stream>), typeof(string) }))
                .Method("getContext", (t, a) => t.GetContext(a.Get<string>(0)), new DomSignature(1, false, new Type[] { typeof(string) }))
                .Method("setContext", (t, a) => t.SetContext(a.Get<AngleSharp.Media.Dom.IRenderingContext>(0)), new DomSignature(1, false, new Type[] { typeof(AngleSharp.Media.Dom.IRenderingContext) }))
                .Method("probablySupportsContext", (t, a) => t.IsSupportingContext(a.Get<string>(0)), new DomSignature(1, false, new Type[] { typeof(string) }));
        }

        /// <summary>
        /// Binds the command element. All its members are writable except command, which has only a
        /// getter.
        /// </summary>
        static void R28(DomRegistry registry)
        {
            // The script name checked maps to IsChecked and disabled maps to IsDisabled.
            registry.Type<AngleSharp.Html.Dom.IHtmlCommandElement>("HTMLCommandElement")
                .Inherits<AngleSharp.Html.Dom.IHtmlElement>()
                .Property<string>("type", t => t.Type, (t, v) => t.Type = v)
                .Property<string>("label", t => t.Label, (t, v) => t.Label = v)
                .Property<string>("icon", t => t.Icon, (t, v) => t.Icon = v)
                .Property<bool>("disabled", t => t.IsDisabled, (t, v) => t.IsDisabled = v)
                .Property<bool>("checked", t => t.IsChecked, (t, v) => t.IsChecked = v)
                .Property<string>("radiogroup", t => t.RadioGroup, (t, v) => t.RadioGroup = v)
                .Property<AngleSharp.Html.Dom.IHtmlElement>("command", t => t.Command);
        }

        /// <summary>
        /// Binds the data element's single writable value.
        /// </summary>
        static void R29(DomRegistry registry)
        {
            registry.Type<AngleSharp.Html.Dom.IHtmlDataElement>("HTMLDataElement")
                .Inherits<AngleSharp.Html.Dom.IHtmlElement>()
                .Property<string>("value", t => t.Value, (t, v) => t.Value = v);
        }

        /// <summary>
        /// Binds the datalist element, whose only own member is its options collection.
        /// </summary>
        static void R30(DomRegistry registry)
        {
            // options has a getter only, with a null setter and the SameObject flag.
            registry.Type<AngleSharp.Html.Dom.IHtmlDataListElement>("HTMLDataListElement")
                .Inherits<AngleSharp.Html.Dom.IHtmlElement>()
                .Property<AngleSharp.Dom.IHtmlCollection<AngleSharp.Html.Dom.IHtmlOptionElement>>("options", t => t.Options, null, DomPropertyFlags.SameObject);
        }

        /// <summary>
        /// Binds the details element's open state.
        /// </summary>
        static void R31(DomRegistry registry)
        {
            // The script name open maps to the .NET IsOpen property, readable and writable.
            registry.Type<AngleSharp.Html.Dom.IHtmlDetailsElement>("HTMLDetailsElement")
                .Inherits<AngleSharp.Html.Dom.IHtmlElement>()
                .Property<bool>("open", t => t.IsOpen, (t, v) => t.IsOpen = v);
        }
    }
}
