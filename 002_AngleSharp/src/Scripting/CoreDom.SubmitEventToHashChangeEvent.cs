namespace AngleSharp.Scripting
{
    using AngleSharp.Dom;
    using AngleSharp.Dom.Events;
    using AngleSharp.Html;
    using AngleSharp.Html.Dom;
    using AngleSharp.Html.Dom.Events;
    using AngleSharp.Svg;
    using AngleSharp.Svg.Dom;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Immutable;
    using System.Reflection;

    public static partial class CoreDom
    {
        private static void R157(DomRegistry registry)
        {
            // The constructor takes the event type as argument 0 and an optional init dictionary
            // as argument 1. DomSignature(1, …) makes only the type required. Each dictionary
            // member is read by name, and an absent one falls back to false or null.
            registry.Type<SubmitEvent>("SubmitEvent").Inherits<Event>()
                .Constructor(a => new SubmitEvent(a.Get<String>(0), a.GetMember(1, "bubbles", false), a.GetMember(1, "cancelable", false), a.GetMember<IHtmlElement>(1, "submitter", null)), new DomSignature(1, false, typeof(String), typeof(Object)))
                .Property<IHtmlElement>("submitter", t => t.Submitter);
        }

        private static void R158(DomRegistry registry)
        {
            // Unlike most string init members here, oldState and newState default to an empty
            // string rather than null.
            registry.Type<ToggleEvent>("ToggleEvent").Inherits<Event>()
                .Constructor(a => new ToggleEvent(a.Get<String>(0), a.GetMember(1, "bubbles", false), a.GetMember(1, "cancelable", false), a.GetMember<String>(1, "oldState", ""), a.GetMember<String>(1, "newState", "")), new DomSignature(1, false, typeof(String), typeof(Object)))
                .Property<String>("oldState", t => t.OldState)
                .Property<String>("newState", t => t.NewState);
        }

        private static void R159(DomRegistry registry)
        {
            // The constructor reads all twelve values from the init dictionary. initTouchEvent
            // instead takes them positionally, and DomSignature(12, …) makes all twelve required.
            // The Init argument order must stay in step with the listed types.
            registry.Type<TouchEvent>("TouchEvent").Inherits<UiEvent>()
                .Constructor(a => new TouchEvent(a.Get<String>(0), a.GetMember(1, "bubbles", false), a.GetMember(1, "cancelable", false), a.GetMember<IWindow>(1, "view", null), a.GetMember(1, "detail", 0), a.GetMember<ITouchList>(1, "touches", null), a.GetMember<ITouchList>(1, "targetTouches", null), a.GetMember<ITouchList>(1, "changedTouches", null), a.GetMember(1, "ctrlKey", false), a.GetMember(1, "altKey", false), a.GetMember(1, "shiftKey", false), a.GetMember(1, "metaKey", false)), new DomSignature(1, false, typeof(String), typeof(Object)))
                .Property<ITouchList>("touches", t => t.Touches)
                .Property<ITouchList>("targetTouches", t => t.TargetTouches)
                .Property<ITouchList>("changedTouches", t => t.ChangedTouches)
                .Property<Boolean>("altKey", t => t.IsAltPressed)
                .Property<Boolean>("metaKey", t => t.IsMetaPressed)
                .Property<Boolean>("ctrlKey", t => t.IsCtrlPressed)
                .Property<Boolean>("shiftKey", t => t.IsShiftPressed)
                .Method("initTouchEvent", (t, a) => { t.Init(a.Get<String>(0), a.Get<Boolean>(1), a.Get<Boolean>(2), a.Get<IWindow>(3), a.Get<Int32>(4), a.Get<ITouchList>(5), a.Get<ITouchList>(6), a.Get<ITouchList>(7), a.Get<Boolean>(8), a.Get<Boolean>(9), a.Get<Boolean>(10), a.Get<Boolean>(11)); }, new DomSignature(12, false, typeof(String), typeof(Boolean), typeof(Boolean), typeof(IWindow), typeof(Int32), typeof(ITouchList), typeof(ITouchList), typeof(ITouchList), typeof(Boolean), typeof(Boolean), typeof(Boolean), typeof(Boolean)));
        }

        private static void R160(DomRegistry registry)
        {
            // "track" is typed Object, so any track kind passes through unconverted.
            registry.Type<TrackEvent>("TrackEvent").Inherits<Event>()
                .Constructor(a => new TrackEvent(a.Get<String>(0), a.GetMember(1, "bubbles", false), a.GetMember(1, "cancelable", false), a.GetMember<Object>(1, "track", null)), new DomSignature(1, false, typeof(String), typeof(Object)))
                .Property<Object>("track", t => t.Track)
                .Method("initTrackEvent", (t, a) => t.Init(a.Get<String>(0), a.Get<Boolean>(1), a.Get<Boolean>(2), a.Get<Object>(3)), new DomSignature(4, false, typeof(String), typeof(Boolean), typeof(Boolean), typeof(Object)));
        }

        private static void R161(DomRegistry registry)
        {
            // The constructor passes "buttons" second, ahead of bubbles, which is a different
            // order from initWheelEvent. The deltas default to 0d, deltaMode to Pixel and button
            // to Primary. initWheelEvent requires all 16 arguments. It carries a string at
            // position 11 between relatedTarget and deltaX, and it has no buttons or movement
            // values.
            registry.Type<WheelEvent>("WheelEvent").Inherits<MouseEvent>()
                .Constructor(a => new WheelEvent(a.Get<String>(0), a.GetMember(1, "buttons", MouseButtons.None), a.GetMember(1, "bubbles", false), a.GetMember(1, "cancelable", false), a.GetMember<IWindow>(1, "view", null), a.GetMember(1, "detail", 0), a.GetMember(1, "screenX", 0), a.GetMember(1, "screenY", 0), a.GetMember(1, "clientX", 0), a.GetMember(1, "clientY", 0), a.GetMember(1, "ctrlKey", false), a.GetMember(1, "altKey", false), a.GetMember(1, "shiftKey", false), a.GetMember(1, "metaKey", false), a.GetMember(1, "button", MouseButton.Primary), a.GetMember<IEventTarget>(1, "relatedTarget", null), a.GetMember(1, "deltaX", 0d), a.GetMember(1, "deltaY", 0d), a.GetMember(1, "deltaZ", 0d), a.GetMember(1, "deltaMode", WheelMode.Pixel), a.GetMember(1, "movementX", 0), a.GetMember(1, "movementY", 0)), new DomSignature(1, false, typeof(String), typeof(Object)))
                .Property<Double>("deltaX", t => t.DeltaX)
                .Property<Double>("deltaY", t => t.DeltaY)
                .Property<Double>("deltaZ", t => t.DeltaZ)
                .Property<WheelMode>("deltaMode", t => t.DeltaMode)
                .Method("initWheelEvent", (t, a) => t.Init(a.Get<String>(0), a.Get<Boolean>(1), a.Get<Boolean>(2), a.Get<IWindow>(3), a.Get<Int32>(4), a.Get<Int32>(5), a.Get<Int32>(6), a.Get<Int32>(7), a.Get<Int32>(8), a.Get<MouseButton>(9), a.Get<IEventTarget>(10), a.Get<String>(11), a.Get<Double>(12), a.Get<Double>(13), a.Get<Double>(14), a.Get<WheelMode>(15)), new DomSignature(16, false, typeof(String), typeof(Boolean), typeof(Boolean), typeof(IWindow), typeof(Int32), typeof(Int32), typeof(Int32), typeof(Int32), typeof(Int32), typeof(MouseButton), typeof(IEventTarget), typeof(String), typeof(Double), typeof(Double), typeof(Double), typeof(WheelMode)));
        }

        private static void R162(DomRegistry registry)
        {
            // This type does not inherit the EventListenerOptions registration, so "capture" is
            // declared again here. All four members are writable.
            registry.Type<AddEventListenerOptions>("AddEventListenerOptions")
                .Property<Boolean>("capture", t => t.Capture, (t, v) => t.Capture = v)
                .Property<Boolean>("once", t => t.Once, (t, v) => t.Once = v)
                .Property<Boolean>("passive", t => t.Passive, (t, v) => t.Passive = v)
                .Property<IAbortSignal>("signal", t => t.Signal, (t, v) => t.Signal = v);
            // AbortSignal exposes only "aborted", and only for reading.
            registry.Type<IAbortSignal>("AbortSignal").Property<Boolean>("aborted", t => t.IsAborted);
        }

        private static void R163(DomRegistry registry)
        {
            registry.Type<ElementDefinitionOptions>("ElementDefinitionOptions")
                .Property<String>("extends", t => t.Extends, (t, v) => t.Extends = v);
        }

        private static void R164(DomRegistry registry)
        {
            // "define" requires two arguments. The options argument defaults to null. The braces
            // in "define" and "upgrade" discard any result, while getName and whenDefined pass
            // theirs back to the script.
            registry.Type<CustomElementRegistry>("CustomElementRegistry")
                .Method("define", (t, a) => { t.Define(a.Get<String>(0), a.Get<Object>(1), a.Get<ElementDefinitionOptions>(2, null)); }, new DomSignature(2, false, typeof(String), typeof(Object), typeof(ElementDefinitionOptions)))
                .Method("getName", (t, a) => t.GetName(a.Get<Object>(0)), new DomSignature(1, false, typeof(Object)))
                .Method("whenDefined", (t, a) => t.WhenDefined(a.Get<String>(0)), new DomSignature(1, false, typeof(String)))
                .Method("upgrade", (t, a) => { t.Upgrade(a.Get<INode>(0)); }, new DomSignature(1, false, typeof(INode)));
        }

        private static void R165(DomRegistry registry)
        {
            registry.Type<ElementCreationOptions>("ElementCreationOptions")
                .Property<String>("is", t => t.Is, (t, v) => t.Is = v);
        }

        private static void R166(DomRegistry registry)
        {
            registry.Type<EventListenerOptions>("EventListenerOptions")
                .Property<Boolean>("capture", t => t.Capture, (t, v) => t.Capture = v);
        }

        private static void R167(DomRegistry registry)
        {
            // "detail" maps to Details and defaults to null when the init dictionary lacks it.
            registry.Type<CustomEvent>("CustomEvent").Inherits<Event>()
                .Constructor(a => new CustomEvent(a.Get<String>(0), a.GetMember(1, "bubbles", false), a.GetMember(1, "cancelable", false), a.GetMember<Object>(1, "detail", null)), new DomSignature(1, false, typeof(String), typeof(Object)))
                .Property<Object>("detail", t => t.Details)
                .Method("initCustomEvent", (t, a) => t.Init(a.Get<String>(0), a.Get<Boolean>(1), a.Get<Boolean>(2), a.Get<Object>(3)), new DomSignature(4, false, typeof(String), typeof(Boolean), typeof(Boolean), typeof(Object)));
        }

        private static void R168(DomRegistry registry)
        {
            // No constructor is registered in this method. Every member here is a getter only.
            registry.Type<ErrorEvent>("ErrorEvent").Inherits<Event>()
                .Property<String>("message", t => t.Message)
                .Property<String>("filename", t => t.FileName)
                .Property<Int32>("lineno", t => t.Line)
                .Property<Int32>("colno", t => t.Column)
                .Property<Exception>("error", t => t.Error);
        }

        private static void R169(DomRegistry registry)
        {
            // "target" maps to OriginalTarget. "stopPropagation", "stopImmediatePropagation" and
            // "preventDefault" map to Stop, StopImmediately and Cancel. "timeStamp" is exposed as
            // a DateTime. Only cancelBubble and returnValue are writable. The constant phase
            // values are registered separately in R207.
            registry.Type<Event>("Event")
                .Constructor(a => new Event(a.Get<String>(0), a.GetMember(1, "bubbles", false), a.GetMember(1, "cancelable", false), a.GetMember(1, "composed", false)), new DomSignature(1, false, typeof(String), typeof(Object)))
                .Property<String>("type", t => t.Type)
                .Property<IEventTarget>("target", t => t.OriginalTarget)
                .Property<IEventTarget>("currentTarget", t => t.CurrentTarget)
                .Property<EventPhase>("eventPhase", t => t.Phase)
                .Property<Boolean>("composed", t => t.IsComposed)
                .Property<Boolean>("bubbles", t => t.IsBubbling)
                .Property<Boolean>("cancelable", t => t.IsCancelable)
                .Property<Boolean>("defaultPrevented", t => t.IsDefaultPrevented)
                .Property<Boolean>("isTrusted", t => t.IsTrusted)
                .Property<DateTime>("timeStamp", t => t.Time)
                .Property<Boolean>("cancelBubble", t => t.CancelBubble, (t, v) => t.CancelBubble = v)
                .Property<Boolean>("returnValue", t => t.ReturnValue, (t, v) => t.ReturnValue = v)
                .Method("composedPath", (t, a) => t.GetComposedPath(), new DomSignature())
                .Method("stopPropagation", (t, a) => t.Stop(), new DomSignature())
                .Method("stopImmediatePropagation", (t, a) => t.StopImmediately(), new DomSignature())
                .Method("preventDefault", (t, a) => t.Cancel(), new DomSignature())
                .Method("initEvent", (t, a) => t.Init(a.Get<String>(0), a.Get<Boolean>(1), a.Get<Boolean>(2)), new DomSignature(3, false, typeof(String), typeof(Boolean), typeof(Boolean)));
        }

        private static void R170(DomRegistry registry)
        {
            // "relatedTarget" reads the event's Target member. Init takes six required arguments
            // in constructor order.
            registry.Type<FocusEvent>("FocusEvent").Inherits<UiEvent>()
                .Constructor(a => new FocusEvent(a.Get<String>(0), a.GetMember(1, "bubbles", false), a.GetMember(1, "cancelable", false), a.GetMember<IWindow>(1, "view", null), a.GetMember(1, "detail", 0), a.GetMember<IEventTarget>(1, "relatedTarget", null)), new DomSignature(1, false, typeof(String), typeof(Object)))
                .Property<IEventTarget>("relatedTarget", t => t.Target)
                .Method("initFocusEvent", (t, a) => t.Init(a.Get<String>(0), a.Get<Boolean>(1), a.Get<Boolean>(2), a.Get<IWindow>(3), a.Get<Int32>(4), a.Get<IEventTarget>(5)), new DomSignature(6, false, typeof(String), typeof(Boolean), typeof(Boolean), typeof(IWindow), typeof(Int32), typeof(IEventTarget)));
        }

        private static void R171(DomRegistry registry)
        {
            // The script name is HashChangeEvent while the class is HashChangedEvent. oldURL and
            // newURL map to PreviousUrl and CurrentUrl and default to null.
            registry.Type<HashChangedEvent>("HashChangeEvent").Inherits<Event>()
                .Constructor(a => new HashChangedEvent(a.Get<String>(0), a.GetMember(1, "bubbles", false), a.GetMember(1, "cancelable", false), a.GetMember<String>(1, "oldURL", null), a.GetMember<String>(1, "newURL", null)), new DomSignature(1, false, typeof(String), typeof(Object)))
                .Property<String>("oldURL", t => t.PreviousUrl)
                .Property<String>("newURL", t => t.CurrentUrl)
                .Method("initHashChangeEvent", (t, a) => t.Init(a.Get<String>(0), a.Get<Boolean>(1), a.Get<Boolean>(2), a.Get<String>(3), a.Get<String>(4)), new DomSignature(5, false, typeof(String), typeof(Boolean), typeof(Boolean), typeof(String), typeof(String)));
        }
    }
}
