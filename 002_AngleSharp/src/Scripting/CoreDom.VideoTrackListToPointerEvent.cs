/*
 * Describes, for script access, a set of DOM interfaces to a DomRegistry: video track lists,
 * several SVG elements, element internals, custom state sets, and composition, input, keyboard,
 * mouse and pointer events. Each private static method takes the registry and builds one fluent
 * chain. Type<T> ties a C# type to the name scripts see, and Inherits or Includes links it to a
 * parent or mixin. Property, Method, EventHandler, Constructor, Indexer and Collection then attach
 * members as lambdas over the target t and the argument reader a. The methods keep no state of
 * their own beyond the registry they are handed.
 */
using AngleSharp;
using AngleSharp.Attributes;
using AngleSharp.Css.Dom;
using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using AngleSharp.Html;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Dom.Events;
using AngleSharp.Media.Dom;
using AngleSharp.Svg;
using AngleSharp.Svg.Dom;
using AngleSharp.Text;
using System;
using System.CodeDom.Compiler;
using static System.Diagnostics.Debug;

namespace AngleSharp.Scripting;

public static partial class CoreDom
{
    /// <summary>
    /// Registers VideoTrackList as an event target that scripts can read, index and walk by length,
    /// with three handler slots backed by C# events.
    /// </summary>
    private static void R142(DomRegistry registry)
    {
        // Both properties pass null as the setter, so length and selectedIndex are read-only. Each
        // EventHandler is given a matching += and -= lambda on the same C# event, so a script
        // handler can be both attached and detached. Indexer and Collection share the t[l]
        // accessor, and Collection also gets t.Length as its bound. If one accessor is changed and
        // the other is not, index access and the length-bounded view would disagree.
        registry.Type<IVideoTrackList>("VideoTrackList")
            .Inherits<IEventTarget>()
            .Property<Int32>("length",
                t => t.Length,
                null,
                DomPropertyFlags.None)
            .Property<Int32>("selectedIndex",
                t => t.SelectedIndex,
                null,
                DomPropertyFlags.None)
            .Method("getTrackById",
                (t, a) => t.GetTrackById(a.Get<String>(0)),
                new DomSignature(1, false, new Type[] { typeof(String) }))
            .EventHandler("onchange",
                (t, h) => t.Changed += h,
                (t, h) => t.Changed -= h)
            .EventHandler("onaddtrack",
                (t, h) => t.TrackAdded += h,
                (t, h) => t.TrackAdded -= h)
            .EventHandler("onremovetrack",
                (t, h) => t.TrackRemoved += h,
                (t, h) => t.TrackRemoved -= h)
            .Indexer((t, l) => t[l])
            .Collection(t => t.Length, (t, l) => t[l]);
    }

    /// <summary>
    /// SVGCircleElement declares no members of its own; it only names ISvgElement as its parent.
    /// </summary>
    private static void R143(DomRegistry registry)
    {
        registry.Type<ISvgCircleElement>("SVGCircleElement")
            .Inherits<ISvgElement>();
    }

    /// <summary>
    /// The script-visible name SVGDescElement differs from the C# type name; scripts only ever see
    /// the string passed to Type.
    /// </summary>
    private static void R144(DomRegistry registry)
    {
        registry.Type<ISvgDescriptionElement>("SVGDescElement")
            .Inherits<ISvgElement>();
    }

    /// <summary>
    /// SVGElement is the parent named by every other SVG registration in this file. It links to
    /// IElement itself, so a member registered here would reach each of those element types.
    /// </summary>
    private static void R145(DomRegistry registry)
    {
        // The parent is given as the C# interface rather than a script name, so the link is keyed
        // by type.
        registry.Type<ISvgElement>("SVGElement")
            .Inherits<IElement>();
    }

    /// <summary>
    /// SVGForeignObjectElement also adds nothing beyond its link to ISvgElement.
    /// </summary>
    private static void R146(DomRegistry registry)
    {
        registry.Type<ISvgForeignObjectElement>("SVGForeignObjectElement")
            .Inherits<ISvgElement>();
    }

    /// <summary>
    /// SVGStyleElement is the only SVG type here with members of its own.
    /// </summary>
    private static void R147(DomRegistry registry)
    {
        // Includes<ILinkStyle>() mixes in the ILinkStyle members without making ILinkStyle the
        // parent; the parent stays ISvgElement. Unlike most properties in this file, all three
        // pass a setter lambda, so scripts can write disabled, media and type. Media and type are
        // typed String?, so null can flow through to the element.
        registry.Type<ISvgStyleElement>("SVGStyleElement")
            .Inherits<ISvgElement>()
            .Includes<ILinkStyle>()
            .Property<Boolean>("disabled",
                t => t.IsDisabled,
                (t, v) => t.IsDisabled = v,
                DomPropertyFlags.None)
            .Property<String?>("media",
                t => t.Media,
                (t, v) => t.Media = v,
                DomPropertyFlags.None)
            .Property<String?>("type",
                t => t.Type,
                (t, v) => t.Type = v,
                DomPropertyFlags.None);
    }

    /// <summary>
    /// SVGSVGElement only records its parent link to ISvgElement.
    /// </summary>
    private static void R148(DomRegistry registry)
    {
        registry.Type<ISvgSvgElement>("SVGSVGElement")
            .Inherits<ISvgElement>();
    }

    /// <summary>
    /// SVGTitleElement likewise only links to ISvgElement.
    /// </summary>
    private static void R149(DomRegistry registry)
    {
        registry.Type<ISvgTitleElement>("SVGTitleElement")
            .Inherits<ISvgElement>();
    }

    /// <summary>
    /// Registers ElementInternals: six read-only properties, plus methods that set form value and
    /// validity and then check or report it.
    /// </summary>
    private static void R150(DomRegistry registry)
    {
        // The leading number in each DomSignature matches how many arguments the lambda reads
        // without a fallback. setFormValue has 1 because its second argument falls back to null,
        // so setFormValue("x") calls SetFormValue("x", null). setValidity has 0 because all three
        // arguments fall back to null, so a call with no arguments passes three nulls.
        // checkValidity and reportValidity use the empty-type signature, and their lambdas ignore
        // a.
        registry.Type<ElementInternals>("ElementInternals")
            .Property<IHtmlFormElement?>("form",
                t => t.Form,
                null,
                DomPropertyFlags.None)
            .Property<IShadowRoot?>("shadowRoot",
                t => t.ShadowRoot,
                null,
                DomPropertyFlags.None)
            .Property<CustomStateSet>("states",
                t => t.States,
                null,
                DomPropertyFlags.None)
            .Property<IValidityState>("validity",
                t => t.Validity,
                null,
                DomPropertyFlags.None)
            .Property<String>("validationMessage",
                t => t.ValidationMessage,
                null,
                DomPropertyFlags.None)
            .Property<Boolean>("willValidate",
                t => t.WillValidate,
                null,
                DomPropertyFlags.None)
            .Method("setFormValue",
                (t, a) => t.SetFormValue(a.Get<String?>(0), a.Get<String?>(1, null)),
                new DomSignature(1, false, new Type[] { typeof(String), typeof(String) }))
            .Method("setValidity",
                (t, a) => t.SetValidity(a.Get<ValidityStateFlags?>(0, null), a.Get<String?>(1, null), a.Get<IHtmlElement?>(2, null)),
                new DomSignature(0, false, new Type[] { typeof(ValidityStateFlags), typeof(String), typeof(IHtmlElement) }))
            .Method("checkValidity",
                (t, a) => t.CheckValidity(),
                new DomSignature(Array.Empty<Type>()))
            .Method("reportValidity",
                (t, a) => t.ReportValidity(),
                new DomSignature(Array.Empty<Type>()));
    }

    /// <summary>
    /// Registers CustomStateSet, the type the ElementInternals states property returns, so scripts
    /// can work on that set.
    /// </summary>
    private static void R151(DomRegistry registry)
    {
        // Size has no setter, so scripts change the set only through add, delete and clear. Add,
        // delete and has each read one required string at position 0; clear reads no arguments.
        registry.Type<CustomStateSet>("CustomStateSet")
            .Property<Int32>("size",
                t => t.Size,
                null,
                DomPropertyFlags.None)
            .Method("add",
                (t, a) => t.Add(a.Get<String>(0)),
                new DomSignature(1, false, new Type[] { typeof(String) }))
            .Method("delete",
                (t, a) => t.Delete(a.Get<String>(0)),
                new DomSignature(1, false, new Type[] { typeof(String) }))
            .Method("has",
                (t, a) => t.Has(a.Get<String>(0)),
                new DomSignature(1, false, new Type[] { typeof(String) }))
            .Method("clear",
                (t, a) => t.Clear(),
                new DomSignature(Array.Empty<Type>()));
    }

    /// <summary>
    /// Registers CompositionEvent under UiEvent, with both a constructor and the init-style method.
    /// </summary>
    private static void R152(DomRegistry registry)
    {
        // The constructor reads the event type from argument 0, then each field by member name
        // from the options object at argument 1, falling back to the given default. For example,
        // new CompositionEvent("compositionstart", { data: "a" }) yields bubbles false, cancelable
        // false, view null and data "a". initCompositionEvent instead takes all five values by
        // position, with no defaults, matching its leading 5.
        registry.Type<CompositionEvent>("CompositionEvent")
            .Inherits<UiEvent>()
            .Constructor(a => new CompositionEvent(a.Get<String>(0),
                    a.GetMember<Boolean>(1, "bubbles", false),
                    a.GetMember<Boolean>(1, "cancelable", false),
                    a.GetMember<IWindow?>(1, "view", null),
                    a.GetMember<String?>(1, "data", null)),
                new DomSignature(1, false, new Type[] { typeof(String), typeof(Object) }))
            .Property<String?>("data",
                t => t.Data,
                null,
                DomPropertyFlags.None)
            .Method("initCompositionEvent",
                (t, a) => t.Init(a.Get<String>(0), a.Get<Boolean>(1), a.Get<Boolean>(2), a.Get<IWindow?>(3), a.Get<String?>(4)),
                new DomSignature(5, false, new Type[] { typeof(String), typeof(Boolean), typeof(Boolean), typeof(IWindow), typeof(String) }));
    }

    /// <summary>
    /// Registers InputEvent directly under Event, not UiEvent, and its constructor reads no view
    /// member.
    /// </summary>
    private static void R153(DomRegistry registry)
    {
        // Only bubbles, cancelable and data are read from the options object. initInputEvent
        // requires four positional arguments.
        registry.Type<InputEvent>("InputEvent")
            .Inherits<Event>()
            .Constructor(a => new InputEvent(a.Get<String>(0),
                    a.GetMember<Boolean>(1, "bubbles", false),
                    a.GetMember<Boolean>(1, "cancelable", false),
                    a.GetMember<String?>(1, "data", null)),
                new DomSignature(1, false, new Type[] { typeof(String), typeof(Object) }))
            .Property<String?>("data",
                t => t.Data,
                null,
                DomPropertyFlags.None)
            .Method("initInputEvent",
                (t, a) => t.Init(a.Get<String>(0), a.Get<Boolean>(1), a.Get<Boolean>(2), a.Get<String?>(3)),
                new DomSignature(4, false, new Type[] { typeof(String), typeof(Boolean), typeof(Boolean), typeof(String) }));
    }

    /// <summary>
    /// Registers KeyboardEvent with options-object construction, read-only key and modifier
    /// properties, getModifierState and initKeyboardEvent.
    /// </summary>
    private static void R154(DomRegistry registry)
    {
        // Options are looked up by name, so their order in script does not matter. The C# argument
        // order must still follow the KeyboardEvent constructor, which takes code second, ahead of
        // bubbles. Location falls back to KeyboardLocation.Standard and the flags fall back to
        // false. Locale is exposed as a getter, but no constructor option reads it.
        // initKeyboardEvent needs all nine arguments; position 6 is a KeyboardLocation, position 7
        // a String and position 8 a Boolean.
        registry.Type<KeyboardEvent>("KeyboardEvent")
            .Inherits<UiEvent>()
            .Constructor(a => new KeyboardEvent(a.Get<String>(0),
                    a.GetMember<String?>(1, "code", null),
                    a.GetMember<Boolean>(1, "bubbles", false),
                    a.GetMember<Boolean>(1, "cancelable", false),
                    a.GetMember<IWindow?>(1, "view", null),
                    a.GetMember<Int32>(1, "detail", 0),
                    a.GetMember<String?>(1, "key", null),
                    a.GetMember<KeyboardLocation>(1, "location", KeyboardLocation.Standard),
                    a.GetMember<Boolean>(1, "ctrlKey", false),
                    a.GetMember<Boolean>(1, "shiftKey", false),
                    a.GetMember<Boolean>(1, "altKey", false),
                    a.GetMember<Boolean>(1, "metaKey", false),
                    a.GetMember<Boolean>(1, "repeat", false),
                    a.GetMember<Boolean>(1, "isComposing", false)),
                new DomSignature(1, false, new Type[] { typeof(String), typeof(Object) }))
            .Property<String?>("code",
                t => t.Code,
                null,
                DomPropertyFlags.None)
            .Property<Boolean>("isComposing",
                t => t.IsComposing,
                null,
                DomPropertyFlags.None)
            .Property<String?>("key",
                t => t.Key,
                null,
                DomPropertyFlags.None)
            .Property<KeyboardLocation>("location",
                t => t.Location,
                null,
                DomPropertyFlags.None)
            .Property<Boolean>("ctrlKey",
                t => t.IsCtrlPressed,
                null,
                DomPropertyFlags.None)
            .Property<Boolean>("shiftKey",
                t => t.IsShiftPressed,
                null,
                DomPropertyFlags.None)
            .Property<Boolean>("altKey",
                t => t.IsAltPressed,
                null,
                DomPropertyFlags.None)
            .Property<Boolean>("metaKey",
                t => t.IsMetaPressed,
                null,
                DomPropertyFlags.None)
            .Property<Boolean>("repeat",
                t => t.IsRepeated,
                null,
                DomPropertyFlags.None)
            .Property<String?>("locale",
                t => t.Locale,
                null,
                DomPropertyFlags.None)
            .Method("getModifierState",
                (t, a) => t.GetModifierState(a.Get<String>(0)),
                new DomSignature(1, false, new Type[] { typeof(String) }))
            .Method("initKeyboardEvent",
                (t, a) => t.Init(a.Get<String>(0), a.Get<Boolean>(1), a.Get<Boolean>(2), a.Get<IWindow?>(3), a.Get<Int32>(4), a.Get<String?>(5), a.Get<KeyboardLocation>(6), a.Get<String?>(7), a.Get<Boolean>(8)),
                new DomSignature(9, false, new Type[] { typeof(String), typeof(Boolean), typeof(Boolean), typeof(IWindow), typeof(Int32), typeof(String), typeof(KeyboardLocation), typeof(String), typeof(Boolean) }));
    }

    /// <summary>
    /// Registers MouseEvent under UiEvent; PointerEvent in this file names it as parent.
    /// </summary>
    private static void R155(DomRegistry registry)
    {
        // The MouseEvent constructor takes buttons second, before bubbles, while the PointerEvent
        // lambda passes button and then buttons much later. When editing either lambda, keep it
        // matched to its own constructor, because swapped same-typed values such as the Int32
        // coordinates would compile silently. Button falls back to MouseButton.Primary, buttons to
        // MouseButtons.None, and every coordinate and movement value to 0. Every property is
        // read-only. initMouseEvent needs all fifteen arguments, and position 14 is read as a
        // non-nullable IEventTarget.
        registry.Type<MouseEvent>("MouseEvent")
            .Inherits<UiEvent>()
            .Constructor(a => new MouseEvent(a.Get<String>(0),
                    a.GetMember<MouseButtons>(1, "buttons", MouseButtons.None),
                    a.GetMember<Boolean>(1, "bubbles", false),
                    a.GetMember<Boolean>(1, "cancelable", false),
                    a.GetMember<IWindow?>(1, "view", null),
                    a.GetMember<Int32>(1, "detail", 0),
                    a.GetMember<Int32>(1, "screenX", 0),
                    a.GetMember<Int32>(1, "screenY", 0),
                    a.GetMember<Int32>(1, "clientX", 0),
                    a.GetMember<Int32>(1, "clientY", 0),
                    a.GetMember<Boolean>(1, "ctrlKey", false),
                    a.GetMember<Boolean>(1, "altKey", false),
                    a.GetMember<Boolean>(1, "shiftKey", false),
                    a.GetMember<Boolean>(1, "metaKey", false),
                    a.GetMember<MouseButton>(1, "button", MouseButton.Primary),
                    a.GetMember<IEventTarget?>(1, "relatedTarget", null),
                    a.GetMember<Int32>(1, "movementX", 0),
                    a.GetMember<Int32>(1, "movementY", 0)),
                new DomSignature(1, false, new Type[] { typeof(String), typeof(Object) }))
            .Property<Int32>("x",
                t => t.X,
                null,
                DomPropertyFlags.None)
            .Property<Int32>("y",
                t => t.Y,
                null,
                DomPropertyFlags.None)
            .Property<Int32>("screenX",
                t => t.ScreenX,
                null,
                DomPropertyFlags.None)
            .Property<Int32>("screenY",
                t => t.ScreenY,
                null,
                DomPropertyFlags.None)
            .Property<Int32>("clientX",
                t => t.ClientX,
                null,
                DomPropertyFlags.None)
            .Property<Int32>("clientY",
                t => t.ClientY,
                null,
                DomPropertyFlags.None)
            .Property<Int32>("movementX",
                t => t.MovementX,
                null,
                DomPropertyFlags.None)
            .Property<Int32>("movementY",
                t => t.MovementY,
                null,
                DomPropertyFlags.None)
            .Property<Boolean>("ctrlKey",
                t => t.IsCtrlPressed,
                null,
                DomPropertyFlags.None)
            .Property<Boolean>("shiftKey",
                t => t.IsShiftPressed,
                null,
                DomPropertyFlags.None)
            .Property<Boolean>("altKey",
                t => t.IsAltPressed,
                null,
                DomPropertyFlags.None)
            .Property<Boolean>("metaKey",
                t => t.IsMetaPressed,
                null,
                DomPropertyFlags.None)
            .Property<MouseButton>("button",
                t => t.Button,
                null,
                DomPropertyFlags.None)
            .Property<MouseButtons>("buttons",
                t => t.Buttons,
                null,
                DomPropertyFlags.None)
            .Property<IEventTarget?>("relatedTarget",
                t => t.Target,
                null,
                DomPropertyFlags.None)
            .Method("getModifierState",
                (t, a) => t.GetModifierState(a.Get<String>(0)),
                new DomSignature(1, false, new Type[] { typeof(String) }))
            .Method("initMouseEvent",
                (t, a) => t.Init(a.Get<String>(0), a.Get<Boolean>(1), a.Get<Boolean>(2), a.Get<IWindow?>(3), a.Get<Int32>(4), a.Get<Int32>(5), a.Get<Int32>(6), a.Get<Int32>(7), a.Get<Int32>(8), a.Get<Boolean>(9), a.Get<Boolean>(10), a.Get<Boolean>(11), a.Get<Boolean>(12), a.Get<MouseButton>(13), a.Get<IEventTarget>(14)),
                new DomSignature(15, false, new Type[] { typeof(String), typeof(Boolean), typeof(Boolean), typeof(IWindow), typeof(Int32), typeof(Int32), typeof(Int32), typeof(Int32), typeof(Int32), typeof(Boolean), typeof(Boolean), typeof(Boolean), typeof(Boolean), typeof(MouseButton), typeof(IEventTarget) }));
    }

    /// <summary>
    /// Registers PointerEvent under MouseEvent, listing only the pointer-specific properties.
    /// Coordinates and modifier keys are registered for MouseEvent instead.
    /// </summary>
    private static void R156(DomRegistry registry)
    {
        // The constructor repeats the mouse options and then adds the pointer ones, all read by
        // name from argument 1. Width and height fall back to 1, while pressure, tilt, twist and
        // pointerId fall back to 0. For example, new PointerEvent("pointerdown", { pressure: 0.5
        // }) yields width 1, height 1, pressure 0.5, pointerType null and isPrimary false. No
        // init-style method is registered, so the constructor is the only way these values are set
        // from script.
        registry.Type<PointerEvent>("PointerEvent")
            .Inherits<MouseEvent>()
            .Constructor(a => new PointerEvent(a.Get<String>(0),
                    a.GetMember<Boolean>(1, "bubbles", false),
                    a.GetMember<Boolean>(1, "cancelable", false),
                    a.GetMember<IWindow?>(1, "view", null),
                    a.GetMember<Int32>(1, "detail", 0),
                    a.GetMember<Int32>(1, "screenX", 0),
                    a.GetMember<Int32>(1, "screenY", 0),
                    a.GetMember<Int32>(1, "clientX", 0),
                    a.GetMember<Int32>(1, "clientY", 0),
                    a.GetMember<Boolean>(1, "ctrlKey", false),
                    a.GetMember<Boolean>(1, "altKey", false),
                    a.GetMember<Boolean>(1, "shiftKey", false),
                    a.GetMember<Boolean>(1, "metaKey", false),
                    a.GetMember<MouseButton>(1, "button", MouseButton.Primary),
                    a.GetMember<MouseButtons>(1, "buttons", MouseButtons.None),
                    a.GetMember<IEventTarget?>(1, "relatedTarget", null),
                    a.GetMember<Int32>(1, "pointerId", 0),
                    a.GetMember<Double>(1, "width", 1),
                    a.GetMember<Double>(1, "height", 1),
                    a.GetMember<Double>(1, "pressure", 0),
                    a.GetMember<Double>(1, "tangentialPressure", 0),
                    a.GetMember<Int32>(1, "tiltX", 0),
                    a.GetMember<Int32>(1, "tiltY", 0),
                    a.GetMember<Int32>(1, "twist", 0),
                    a.GetMember<String?>(1, "pointerType", null),
                    a.GetMember<Boolean>(1, "isPrimary", false),
                    a.GetMember<Int32>(1, "movementX", 0),
                    a.GetMember<Int32>(1, "movementY", 0)),
                new DomSignature(1, false, new Type[] { typeof(String), typeof(Object) }))
            .Property<Int32>("pointerId",
                t => t.PointerId,
                null,
                DomPropertyFlags.None)
            .Property<Double>("width",
                t => t.Width,
                null,
                DomPropertyFlags.None)
            .Property<Double>("height",
                t => t.Height,
                null,
                DomPropertyFlags.None)
            .Property<Double>("pressure",
                t => t.Pressure,
                null,
                DomPropertyFlags.None)
            .Property<Double>("tangentialPressure",
                t => t.TangentialPressure,
                null,
                DomPropertyFlags.None)
            .Property<Int32>("tiltX",
                t => t.TiltX,
                null,
                DomPropertyFlags.None)
            .Property<Int32>("tiltY",
                t => t.TiltY,
                null,
                DomPropertyFlags.None)
            .Property<Int32>("twist",
                t => t.Twist,
                null,
                DomPropertyFlags.None)
            .Property<String?>("pointerType",
                t => t.PointerType,
                null,
                DomPropertyFlags.None)
            .Property<Boolean>("isPrimary",
                t => t.IsPrimary,
                null,
                DomPropertyFlags.None);
    }
}
