/*
 * Registers script-facing bindings for CSS property maps, media-query list events, custom property
 * definitions, scroll options, canvas gradients and patterns, paint worklets, Path2D and several
 * typed CSS values with a DomRegistry. Each R method takes the registry and configures one type
 * through a fluent chain: a script name, an optional base type, then constructors, statics,
 * properties and methods bound to lambdas over the .NET object. Arguments are read by position
 * from the accessor a, and each DomSignature lists the required count, a variadic flag and the
 * parameter types. The methods share no state.
 */
using System;
using System.Linq;
using System.Threading;
using AngleSharp.Attributes;
using AngleSharp.Css;
using AngleSharp.Css.Dom;
using AngleSharp.Css.Dom.Events;
using AngleSharp.Css.Parser;
using AngleSharp.Css.Painting;
using AngleSharp.Css.TypedOm;
using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using AngleSharp.Io;
using AngleSharp.Scripting;
using AngleSharp.Text;

namespace AngleSharp.Css
{
    /// <summary>
    ///     Defines the DOM registration hooks for CSS/CSSOM types.
    /// </summary>
    public static partial class CssDom

    {
        /// <summary>
        /// Both set and both append names are registered twice, once taking a name plus any number
        /// of CssStyleValue objects and once taking exactly two strings, so the signatures are what
        /// tell the overloads apart.
        /// </summary>
        static void R36(DomRegistry registry)
        {
        // In the variadic overloads the first DomSignature argument is 1, so a bare property name
        // is accepted and Rest gathers whatever follows from position 1, possibly nothing.
        registry.Type<IStylePropertyMap>("StylePropertyMap")
            .Inherits<IStylePropertyMapReadOnly>()
            .Method("set", (t, a) => t.Set(a.Get<String>(0), Rest<CssStyleValue>(a, 1)), new DomSignature(1, true, typeof(String), typeof(CssStyleValue[])))
            .Method("set", (t, a) => t.Set(a.Get<String>(0), a.Get<String>(1)), new DomSignature(2, false, typeof(String), typeof(String)))
            .Method("append", (t, a) => t.Append(a.Get<String>(0), Rest<CssStyleValue>(a, 1)), new DomSignature(1, true, typeof(String), typeof(CssStyleValue[])))
            .Method("append", (t, a) => t.Append(a.Get<String>(0), a.Get<String>(1)), new DomSignature(2, false, typeof(String), typeof(String)))
            .Method("delete", (t, a) => t.Delete(a.Get<String>(0)), new DomSignature(1, false, typeof(String)))
            .Method("clear", (t, a) => t.Clear(), new DomSignature())
        ;

        }

        static void R37(DomRegistry registry)
        {
        // size is given only a getter, so scripts can read the entry count but have nothing bound
        // to assign it.
        registry.Type<IStylePropertyMapReadOnly>("StylePropertyMapReadOnly")
            .Property("size", t => t.Size, null)
            .Method("get", (t, a) => t.Get(a.Get<String>(0)), new DomSignature(1, false, typeof(String)))
            .Method("getAll", (t, a) => t.GetAll(a.Get<String>(0)), new DomSignature(1, false, typeof(String)))
            .Method("has", (t, a) => t.Has(a.Get<String>(0)), new DomSignature(1, false, typeof(String)))
        ;

        }

        static void R38(DomRegistry registry)
        {
        // Only the type string is required; the second argument is read as a dictionary by member
        // name, so new MediaQueryListEvent("change") yields bubbles false, cancelable false, media
        // null and matches false. The script name matches maps to the .NET IsMatch member.
        registry.Type<MediaQueryListEvent>("MediaQueryListEvent")
            .Inherits<Event>()
            .Constructor(a => new MediaQueryListEvent(a.Get<String>(0), a.GetMember<Boolean>(1, "bubbles", false), a.GetMember<Boolean>(1, "cancelable", false), a.GetMember<String>(1, "media", null), a.GetMember<Boolean>(1, "matches", false)), new DomSignature(1, false, typeof(String), typeof(Object)))
            .Property("matches", t => t.IsMatch, null)
            .Property("media", t => t.Media, null)
            .Method("initMediaQueryListEvent", (t, a) => t.Init(a.Get<String>(0), a.Get<Boolean>(1), a.Get<Boolean>(2), a.Get<String>(3), a.Get<Boolean>(4)), new DomSignature(5, false, typeof(String), typeof(Boolean), typeof(Boolean), typeof(String), typeof(Boolean)))
        ;

        }

        /// <summary>
        /// Every member of this type is bound with both a getter and a setter, so scripts can fill
        /// in a definition field by field.
        /// </summary>
        static void R39(DomRegistry registry)
        {
        registry.Type<PropertyDefinition>("PropertyDefinition")
            .Property("name", t => t.Name, (t, v) => t.Name = v)
            .Property("syntax", t => t.Syntax, (t, v) => t.Syntax = v)
            .Property("inherits", t => t.Inherits, (t, v) => t.Inherits = v)
            .Property("initialValue", t => t.InitialValue, (t, v) => t.InitialValue = v)
        ;

        }

        static void R40(DomRegistry registry)
        {
        // The base options type carries only behavior; ScrollToOptions inherits it and adds the
        // coordinates.
        registry.Type<ScrollOptions>("ScrollOptions")
            .Property("behavior", t => t.Behavior, (t, v) => t.Behavior = v)
        ;

        }

        static void R41(DomRegistry registry)
        {
        // left and top are bound read-write like behavior, so one options object can be built up
        // and passed along.
        registry.Type<ScrollToOptions>("ScrollToOptions")
            .Inherits<ScrollOptions>()
            .Property("left", t => t.Left, (t, v) => t.Left = v)
            .Property("top", t => t.Top, (t, v) => t.Top = v)
        ;

        }

        static void R42(DomRegistry registry)
        {
        // The offset is bound as Double and the colour as an unparsed String; both are required.
        registry.Type<CanvasGradient>("CanvasGradient")
            .Method("addColorStop", (t, a) => t.AddColorStop(a.Get<Double>(0), a.Get<String>(1)), new DomSignature(2, false, typeof(Double), typeof(String)))
        ;

        }

        static void R43(DomRegistry registry)
        {
        // Registered with its name only, so script sees the type but no constructor, property or
        // method.
        registry.Type<CanvasPattern>("CanvasPattern");

        }

        static void R44(DomRegistry registry)
        {
        // alpha is the only setting bound and is read-write.
        registry.Type<PaintRenderingContext2DSettings>("PaintRenderingContext2DSettings")
            .Property("alpha", t => t.Alpha, (t, v) => t.Alpha = v)
        ;

        }

        static void R45(DomRegistry registry)
        {
        // width and height have only getters, so script receives a size rather than building one.
        registry.Type<PaintSize>("PaintSize")
            .Property("width", t => t.Width, null)
            .Property("height", t => t.Height, null)
        ;

        }

        static void R46(DomRegistry registry)
        {
        // The C# type is exposed under the generic script name Worklet. Only the URL is required;
        // when the second argument is missing, a.Get falls back to default, an empty
        // CancellationToken.
        registry.Type<PaintWorklet>("Worklet")
            .Method("addModule", (t, a) => t.AddModule(a.Get<String>(0), a.Get<CancellationToken>(1, default)), new DomSignature(1, false, typeof(String), typeof(CancellationToken)))
        ;

        }

        static void R47(DomRegistry registry)
        {
        // registerPaint needs both the name and an IPaintDefinition; devicePixelRatio is
        // read-only.
        registry.Type<PaintWorkletGlobalScope>("PaintWorkletGlobalScope")
            .Property("devicePixelRatio", t => t.DevicePixelRatio, null)
            .Method("registerPaint", (t, a) => t.RegisterPaint(a.Get<String>(0), a.Get<IPaintDefinition>(1)), new DomSignature(2, false, typeof(String), typeof(IPaintDefinition)))
        ;

        }

        /// <summary>
        /// Three constructors differ by signature: none, another Path2D to copy from, or a path
        /// string.
        /// </summary>
        static void R48(DomRegistry registry)
        {
        // The first DomSignature number is the required count, so arc lists six types but requires
        // five and reads a missing sixth as false. arc(0, 0, 10, 0, 3.14) therefore arrives as
        // Arc(0, 0, 10, 0, 3.14, false); ellipse handles its eighth argument the same way.
        // roundRect requires four numbers and passes anything from position 4 on through Rest.
        registry.Type<Path2D>("Path2D")
            .Constructor(a => new Path2D(), new DomSignature())
            .Constructor(a => new Path2D(a.Get<Path2D>(0)), new DomSignature(1, false, typeof(Path2D)))
            .Constructor(a => new Path2D(a.Get<String>(0)), new DomSignature(1, false, typeof(String)))
            .Method("closePath", (t, a) => t.ClosePath(), new DomSignature())
            .Method("moveTo", (t, a) => t.MoveTo(a.Get<Double>(0), a.Get<Double>(1)), new DomSignature(2, false, typeof(Double), typeof(Double)))
            .Method("lineTo", (t, a) => t.LineTo(a.Get<Double>(0), a.Get<Double>(1)), new DomSignature(2, false, typeof(Double), typeof(Double)))
            .Method("quadraticCurveTo", (t, a) => t.QuadraticCurveTo(a.Get<Double>(0), a.Get<Double>(1), a.Get<Double>(2), a.Get<Double>(3)), new DomSignature(4, false, typeof(Double), typeof(Double), typeof(Double), typeof(Double)))
            .Method("bezierCurveTo", (t, a) => t.BezierCurveTo(a.Get<Double>(0), a.Get<Double>(1), a.Get<Double>(2), a.Get<Double>(3), a.Get<Double>(4), a.Get<Double>(5)), new DomSignature(6, false, typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double)))
            .Method("arcTo", (t, a) => t.ArcTo(a.Get<Double>(0), a.Get<Double>(1), a.Get<Double>(2), a.Get<Double>(3), a.Get<Double>(4)), new DomSignature(5, false, typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double)))
            .Method("rect", (t, a) => t.Rect(a.Get<Double>(0), a.Get<Double>(1), a.Get<Double>(2), a.Get<Double>(3)), new DomSignature(4, false, typeof(Double), typeof(Double), typeof(Double), typeof(Double)))
            .Method("roundRect", (t, a) => t.RoundRect(a.Get<Double>(0), a.Get<Double>(1), a.Get<Double>(2), a.Get<Double>(3), Rest<Double>(a, 4)), new DomSignature(4, true, typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double[])))
            .Method("arc", (t, a) => t.Arc(a.Get<Double>(0), a.Get<Double>(1), a.Get<Double>(2), a.Get<Double>(3), a.Get<Double>(4), a.Get<Boolean>(5, false)), new DomSignature(5, false, typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Boolean)))
            .Method("ellipse", (t, a) => t.Ellipse(a.Get<Double>(0), a.Get<Double>(1), a.Get<Double>(2), a.Get<Double>(3), a.Get<Double>(4), a.Get<Double>(5), a.Get<Double>(6), a.Get<Boolean>(7, false)), new DomSignature(7, false, typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Boolean)))
            .Method("addPath", (t, a) => t.AddPath(a.Get<Path2D>(0)), new DomSignature(1, false, typeof(Path2D)))
            .Method("toString", (t, a) => t.ToString(), new DomSignature())
        ;

        }

        static void R49(DomRegistry registry)
        {
        // parse and parseAll are bound as statics and forward to CssStyleValue, which takes the
        // property name and the value text.
        registry.Type<CssImageValue>("CSSImageValue")
            .Inherits<CssStyleValue>()
            .Static("parse", a => CssStyleValue.Parse(a.Get<String>(0), a.Get<String>(1)), new DomSignature(2, false, typeof(String), typeof(String)))
            .Static("parseAll", a => CssStyleValue.ParseAll(a.Get<String>(0), a.Get<String>(1)), new DomSignature(2, false, typeof(String), typeof(String)))
            .Method("toString", (t, a) => t.ToString(), new DomSignature())
        ;

        }

        static void R50(DomRegistry registry)
        {
        // Besides the shared parse statics, a keyword can be built directly from one string, and
        // value is read-write.
        registry.Type<CssKeywordValue>("CSSKeywordValue")
            .Inherits<CssStyleValue>()
            .Constructor(a => new CssKeywordValue(a.Get<String>(0)), new DomSignature(1, false, typeof(String)))
            .Static("parse", a => CssStyleValue.Parse(a.Get<String>(0), a.Get<String>(1)), new DomSignature(2, false, typeof(String), typeof(String)))
            .Static("parseAll", a => CssStyleValue.ParseAll(a.Get<String>(0), a.Get<String>(1)), new DomSignature(2, false, typeof(String), typeof(String)))
            .Property("value", t => t.Value, (t, v) => t.Value = v)
            .Method("toString", (t, a) => t.ToString(), new DomSignature())
        ;

        }

        /// <summary>
        /// Here parse takes a single string and goes to CssNumericValue.Parse, while parseAll keeps
        /// the two-string CssStyleValue form.
        /// </summary>
        static void R51(DomRegistry registry)
        {
        // The constructor requires all three numeric values, ordered lower, value, upper, which
        // are then exposed only for reading.
        registry.Type<CssMathClamp>("CSSMathClamp")
            .Inherits<CssMathValue>()
            .Constructor(a => new CssMathClamp(a.Get<CssNumericValue>(0), a.Get<CssNumericValue>(1), a.Get<CssNumericValue>(2)), new DomSignature(3, false, typeof(CssNumericValue), typeof(CssNumericValue), typeof(CssNumericValue)))
            .Static("parse", a => CssNumericValue.Parse(a.Get<String>(0)), new DomSignature(1, false, typeof(String)))
            .Static("parseAll", a => CssStyleValue.ParseAll(a.Get<String>(0), a.Get<String>(1)), new DomSignature(2, false, typeof(String), typeof(String)))
            .Property("lower", t => t.Lower, null)
            .Property("value", t => t.Value, null)
            .Property("upper", t => t.Upper, null)
            .Method("toString", (t, a) => t.ToString(), new DomSignature())
        ;

        }
    }
}
