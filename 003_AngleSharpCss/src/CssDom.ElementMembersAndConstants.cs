/*
 * Registers CSS-related script bindings on a DomRegistry. Each R-numbered method adds one or a few
 * script-visible types, along with their constructors, properties, methods and indexers, and maps
 * each to a lambda over the .NET object and its DomArguments. Later methods add members to the
 * existing element, document, shadow-root and window types, then register numeric constant groups
 * and enum-to-string literal tables. Each method touches only the registry passed in, and Rest is
 * a helper that copies trailing arguments into an array.
 */
namespace AngleSharp.Css
{
    using AngleSharp.Attributes;
    using AngleSharp.Css.Dom;
    using AngleSharp.Css.TypedOm;
    using AngleSharp.Dom;
    using AngleSharp.Html.Dom;
    using AngleSharp.Scripting;
    using AngleSharp.Svg.Dom;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;

    public static partial class CssDom
    {
        /// <summary>
        /// Registers CssUnparsedValue under CssStyleValue with a one-argument constructor taking
        /// the token sequence. parse and parseAll are static and both forward two strings to
        /// CssStyleValue, while item, the indexer and the collection enumeration all read the same
        /// integer indexer, bounded by Length.
        /// </summary>
        private static void R75(DomRegistry registry)
        {
            registry.Type<CssUnparsedValue>("CSSUnparsedValue").
                     Inherits<CssStyleValue>().
                     Constructor(a => new CssUnparsedValue(a.Get<IEnumerable<Object>>(0)), new DomSignature(1, false, typeof(IEnumerable<Object>))).
                     Static("parse", a => CssStyleValue.Parse(a.Get<String>(0), a.Get<String>(1)), new DomSignature(2, false, typeof(String), typeof(String))).
                     Static("parseAll", a => CssStyleValue.ParseAll(a.Get<String>(0), a.Get<String>(1)), new DomSignature(2, false, typeof(String), typeof(String))).
                     Method("item", (t, a) => t[a.Get<Int32>(0)], new DomSignature(1, false, typeof(Int32))).
                     Property("length", t => t.Length, null, DomPropertyFlags.None).
                     Method("toString", (t, a) => t.ToString(), new DomSignature(Array.Empty<Type>())).
                     Indexer((t, i) => t[i]).
                     Collection(t => t.Length, (t, i) => t[i]);
        }
        /// <summary>
        /// The constructor reads the variable name at index 0 and the fallback at index 1 with a
        /// null default, so a reference may be built without a fallback; variable is writable, but
        /// fallback has no setter.
        /// </summary>
        private static void R76(DomRegistry registry)
        {
            registry.Type<CssVariableReferenceValue>("CSSVariableReferenceValue").
                     Constructor(a => new CssVariableReferenceValue(a.Get<String>(0), a.Get<CssUnparsedValue>(1, null)), new DomSignature(1, false, typeof(String), typeof(CssUnparsedValue))).
                     Property("variable", t => t.Variable, (t, v) => t.Variable = v, DomPropertyFlags.None).
                     Property("fallback", t => t.Fallback, null, DomPropertyFlags.None).
                     Method("toString", (t, a) => t.ToString(), new DomSignature(Array.Empty<Type>()));
        }
        /// <summary>
        /// Positional access in item, the indexer and enumeration goes through the
        /// IReadOnlyList&lt;IElement&gt; view of the collection, while namedItem and the named
        /// indexer use its string indexer instead.
        /// </summary>
        private static void R77(DomRegistry registry)
        {
            registry.Type<IHtmlCollection<IElement>>("HTMLCollection").
                     Property("length", t => t.Length, null, DomPropertyFlags.None).
                     Method("item", (t, a) => ((IReadOnlyList<IElement>)t)[a.Get<Int32>(0)], new DomSignature(1, false, typeof(Int32))).
                     Method("namedItem", (t, a) => t[a.Get<String>(0)], new DomSignature(1, false, typeof(String))).
                     Indexer((t, i) => ((IReadOnlyList<IElement>)t)[i]).
                     Collection(t => t.Length, (t, i) => ((IReadOnlyList<IElement>)t)[i]).
                     NamedIndexer((t, n) => t[n], null);
        }
        /// <summary>
        /// The single constructor argument is read as an options object whose baseURL, media and
        /// disabled members are fetched with defaults of null, null and false, and the new sheet is
        /// bound to the window taken from the call arguments.
        /// </summary>
        private static void R78(DomRegistry registry)
        {
            registry.Type<Dom.CssStyleSheet>("CSSStyleSheet").
                     Inherits<ICssStyleSheet>().
                     Constructor(a => new Dom.CssStyleSheet(a.Window, a.GetMember<String>(0, "baseURL", null), a.GetMember<String>(0, "media", null), a.GetMember<Boolean>(0, "disabled", false)), new DomSignature(0, false, typeof(Object)));
        }
        /// <summary>
        /// The style setter casts the assigned value to String before passing it to SetStyle, so a
        /// non-null value that is not a string throws InvalidCastException; attributeStyleMap is
        /// read-only.
        /// </summary>
        private static void R79(DomRegistry registry)
        {
            registry.Type<IHtmlElement>("HTMLElement").
                     Property<Object?>("style", t => t.GetStyle(), (t, v) => t.SetStyle((String)v!), DomPropertyFlags.None).
                     Property("attributeStyleMap", t => t.GetAttributeStyleMap(), null, DomPropertyFlags.None);
        }
        /// <summary>
        /// SVG elements get the same style and attributeStyleMap bindings as HTML elements,
        /// including the String cast on assignment.
        /// </summary>
        private static void R80(DomRegistry registry)
        {
            registry.Type<ISvgElement>("SVGElement").
                     Property<Object?>("style", t => t.GetStyle(), (t, v) => t.SetStyle((String)v!), DomPropertyFlags.None).
                     Property("attributeStyleMap", t => t.GetAttributeStyleMap(), null, DomPropertyFlags.None);
        }
        /// <summary>
        /// Three read-only style views on pseudo-elements, each a getter whose setter slot is null.
        /// </summary>
        private static void R81(DomRegistry registry)
        {
            registry.Type<IPseudoElement>("PseudoElement").
                     Property("cascadedStyle", t => t.GetCascadedStyle(), null, DomPropertyFlags.None).
                     Property("defaultStyle", t => t.GetDefaultStyle(), null, DomPropertyFlags.None).
                     Property("rawComputedStyle", t => t.GetRawComputedStyle(), null, DomPropertyFlags.None);
        }
        /// <summary>
        /// pseudo forwards its single string argument to Pseudo, and innerText is the only member
        /// registered here with a setter.
        /// </summary>
        private static void R82(DomRegistry registry)
        {
            registry.Type<IElement>("Element").
                     Method("computedStyleMap", (t, a) => t.ComputedStyleMap(), new DomSignature(Array.Empty<Type>())).
                     Method("pseudo", (t, a) => t.Pseudo(a.Get<String>(0)), new DomSignature(1, false, typeof(String))).
                     Property("innerText", t => t.GetInnerText(), (t, v) => t.SetInnerText(v), DomPropertyFlags.None);
        }
        /// <summary>
        /// Document and ShadowRoot register the same adoptedStyleSheets getter and setter pair,
        /// each delegating to Get/Set methods on the target.
        /// </summary>
        private static void R83(DomRegistry registry)
        {
            registry.Type<IDocument>("Document").
                     Property("adoptedStyleSheets", t => t.GetAdoptedStyleSheets(), (t, v) => t.SetAdoptedStyleSheets(v), DomPropertyFlags.None);
        }
        private static void R84(DomRegistry registry)
        {
            registry.Type<IShadowRoot>("ShadowRoot").
                     Property("adoptedStyleSheets", t => t.GetAdoptedStyleSheets(), (t, v) => t.SetAdoptedStyleSheets(v), DomPropertyFlags.None);
        }
        /// <summary>
        /// getPseudoElements and getComputedStyle take an element plus a second string read with a
        /// null default. innerWidth, innerHeight and devicePixelRatio have no setter and call a
        /// method on every read.
        /// </summary>
        private static void R85(DomRegistry registry)
        {
            registry.Type<IWindow>("Window").
                     Method("matchMedia", (t, a) => t.MatchMedia(a.Get<String>(0)), new DomSignature(1, false, typeof(String))).
                     Method("getPseudoElements", (t, a) => t.GetPseudoElements(a.Get<IElement>(0), a.Get<String>(1, null)), new DomSignature(1, false, typeof(IElement), typeof(String))).
                     Property("innerWidth", t => t.InnerWidth(), null, DomPropertyFlags.None).
                     Property("innerHeight", t => t.InnerHeight(), null, DomPropertyFlags.None).
                     Property("devicePixelRatio", t => t.DevicePixelRatio(), null, DomPropertyFlags.None).
                     Method("getComputedStyle", (t, a) => t.GetComputedStyleOfScript(a.Get<IElement>(0), a.Get<String>(1, null)), new DomSignature(1, false, typeof(IElement), typeof(String))).
                     Method("computeDefaultStyle", (t, a) => t.ComputeDefaultStyle(a.Get<IElement>(0)), new DomSignature(1, false, typeof(IElement))).
                     Method("computeRawStyle", (t, a) => t.ComputeRawStyle(a.Get<IElement>(0)), new DomSignature(1, false, typeof(IElement)));
        }
        /// <summary>
        /// Each constant group numbers its names from 0 on its own, so round is 1 in CanvasLineCap
        /// but 0 in CanvasLineJoin, and a number only has meaning together with its group name.
        /// Every value is registered as a double.
        /// </summary>
        private static void R86(DomRegistry registry)
        {
            registry.Constants("CanvasFillRule").
                     Constant("nonzero", 0.0).
                     Constant("evenodd", 1.0);
            registry.Constants("CanvasLineCap").
                     Constant("butt", 0.0).
                     Constant("round", 1.0).
                     Constant("square", 2.0);
            registry.Constants("CanvasLineJoin").
                     Constant("round", 0.0).
                     Constant("bevel", 1.0).
                     Constant("miter", 2.0);
            registry.Constants("ImageSmoothingQuality").
                     Constant("low", 0.0).
                     Constant("medium", 1.0).
                     Constant("high", 2.0);
            // The rule type numbers jump to 64 for comments, so they are not a dense range and
            // cannot be used as array indices.
            registry.Type<ICssRule>("CSSRule").
                     Constant("STYLE_RULE", 1.0).
                     Constant("CHARSET_RULE", 2.0).
                     Constant("IMPORT_RULE", 3.0).
                     Constant("MEDIA_RULE", 4.0).
                     Constant("FONT_FACE_RULE", 5.0).
                     Constant("PAGE_RULE", 6.0).
                     Constant("KEYFRAMES_RULE", 7.0).
                     Constant("KEYFRAME_RULE", 8.0).
                     Constant("MARGIN_RULE", 9.0).
                     Constant("NAMESPACE_RULE", 10.0).
                     Constant("COUNTER_STYLE_RULE", 11.0).
                     Constant("SUPPORTS_RULE", 12.0).
                     Constant("DOCUMENT_RULE", 13.0).
                     Constant("FONT_FEATURE_VALUES_RULE", 14.0).
                     Constant("VIEWPORT_RULE", 15.0).
                     Constant("REGION_STYLE_RULE", 16.0).
                     Constant("CONTAINER_RULE", 17.0).
                     Constant("LAYER_RULE", 18.0).
                     Constant("SCOPE_RULE", 19.0).
                     Constant("PROPERTY_RULE", 20.0).
                     Constant("STARTING_STYLE_RULE", 21.0).
                     Constant("VIEW_TRANSITION_RULE", 22.0).
                     Constant("POSITION_TRY_RULE", 23.0).
                     Constant("FONT_PALETTE_VALUES_RULE", 24.0).
                     Constant("COLOR_PROFILE_RULE", 25.0).
                     Constant("COMMENT_RULE", 64.0);
        }
        /// <summary>
        /// Each literal table pairs an enum member with the string scripts use for it; an enum
        /// member not listed here has no string form in its table.
        /// </summary>
        private static void R87(DomRegistry registry)
        {
            registry.Literals<ScrollBehavior>().
                     Literal(ScrollBehavior.Auto, "auto").
                     Literal(ScrollBehavior.Instant, "instant").
                     Literal(ScrollBehavior.Smooth, "smooth");
            registry.Literals<ScrollLogicalPosition>().
                     Literal(ScrollLogicalPosition.Start, "start").
                     Literal(ScrollLogicalPosition.Center, "center").
                     Literal(ScrollLogicalPosition.End, "end").
                     Literal(ScrollLogicalPosition.Nearest, "nearest");
            registry.Literals<CssMathOperator>().
                     Literal(CssMathOperator.Sum, "sum").
                     Literal(CssMathOperator.Product, "product").
                     Literal(CssMathOperator.Negate, "negate").
                     Literal(CssMathOperator.Invert, "invert").
                     Literal(CssMathOperator.Min, "min").
                     Literal(CssMathOperator.Max, "max").
                     Literal(CssMathOperator.Clamp, "clamp");
            registry.Literals<CssNumericBaseType>().
                     Literal(CssNumericBaseType.Length, "length").
                     Literal(CssNumericBaseType.Angle, "angle").
                     Literal(CssNumericBaseType.Time, "time").
                     Literal(CssNumericBaseType.Frequency, "frequency").
                     Literal(CssNumericBaseType.Resolution, "resolution").
                     Literal(CssNumericBaseType.Flex, "flex").
                     Literal(CssNumericBaseType.Percent, "percent");
        }

        /// <summary>
        /// Collects the arguments from index start onward into a new array, converting each with
        /// Get&lt;T&gt;. With 5 arguments and start 2 the array holds indices 2, 3 and 4. When
        /// start is at or past Length, Math.Max clamps the size to 0, so an empty array is returned
        /// rather than a negative size being used.
        /// </summary>
        private static T[] Rest<T>(DomArguments a, int start)
        {
            var rest = new T[Math.Max(0, a.Length - start)];

            for (var i = 0; i < rest.Length; i++)
            {
                rest[i] = a.Get<T>(start + i);
            }

            return rest;
        }
    }
}
