/*
 * Registers script bindings on a DomRegistry for the CSS Typed OM math and numeric value types and
 * two transform component types, using one private method per type. Each method builds a single
 * fluent chain starting from registry.Type<T>(name). The chain links the binding to its base type
 * with Inherits, then adds any constructor, static functions, properties and methods. Each of
 * these is paired with a DomSignature that describes the arguments the script side may pass. The
 * lambdas only read arguments with Get or Rest and forward them to the Typed OM classes, so the
 * actual behavior lives in those classes. The methods share no state beyond the registry passed to
 * them.
 */
using System;

namespace AngleSharp.Css
{
    public static partial class CssDom
    {
        /// <summary>
        /// Binds CssMathInvert as CSSMathInvert under CSSMathValue; the constructor takes exactly
        /// one numeric value, read from argument 0.
        /// </summary>
        private static void R52(AngleSharp.Scripting.DomRegistry registry)
        {
            // The parse and parseAll statics forward to CssNumericValue.Parse and
            // CssStyleValue.ParseAll, the same targets registered on CSSNumericValue, so they
            // behave the same whichever type name they are called through. Passing null as the
            // setter makes value read-only from script.
            registry.Type<AngleSharp.Css.TypedOm.CssMathInvert>("CSSMathInvert").Inherits<AngleSharp.Css.TypedOm.CssMathValue>().Constructor(a => new AngleSharp.Css.TypedOm.CssMathInvert(a.Get<AngleSharp.Css.TypedOm.CssNumericValue>(0)), new AngleSharp.Scripting.DomSignature(1, false, typeof(AngleSharp.Css.TypedOm.CssNumericValue))).Static("parse", a => AngleSharp.Css.TypedOm.CssNumericValue.Parse(a.Get<String>(0)), new AngleSharp.Scripting.DomSignature(1, false, typeof(String))).Static("parseAll", a => AngleSharp.Css.TypedOm.CssStyleValue.ParseAll(a.Get<String>(0), a.Get<String>(1)), new AngleSharp.Scripting.DomSignature(2, false, typeof(String), typeof(String))).Property("value", t => t.Value, null, AngleSharp.Scripting.DomPropertyFlags.None).Method("toString", (t, a) => t.ToString(), new AngleSharp.Scripting.DomSignature());
        }

        /// <summary>
        /// Binds CssMathMax as CSSMathMax; unlike the single-operand types, its constructor accepts
        /// any number of operands.
        /// </summary>
        private static void R53(AngleSharp.Scripting.DomRegistry registry)
        {
            // DomSignature(0, true, array type) marks the constructor as variadic with zero
            // required arguments. Rest gathers the arguments from position 0 into the array handed
            // to the constructor, so three numeric arguments become a three-element array. Whether
            // an empty list is accepted is left to CssMathMax itself.
            registry.Type<AngleSharp.Css.TypedOm.CssMathMax>("CSSMathMax").Inherits<AngleSharp.Css.TypedOm.CssMathValue>().Constructor(a => new AngleSharp.Css.TypedOm.CssMathMax(Rest<AngleSharp.Css.TypedOm.CssNumericValue>(a, 0)), new AngleSharp.Scripting.DomSignature(0, true, typeof(AngleSharp.Css.TypedOm.CssNumericValue[]))).Static("parse", a => AngleSharp.Css.TypedOm.CssNumericValue.Parse(a.Get<String>(0)), new AngleSharp.Scripting.DomSignature(1, false, typeof(String))).Static("parseAll", a => AngleSharp.Css.TypedOm.CssStyleValue.ParseAll(a.Get<String>(0), a.Get<String>(1)), new AngleSharp.Scripting.DomSignature(2, false, typeof(String), typeof(String))).Property("values", t => t.Values, null, AngleSharp.Scripting.DomPropertyFlags.None).Method("toString", (t, a) => t.ToString(), new AngleSharp.Scripting.DomSignature());
        }

        /// <summary>
        /// Binds CssMathMin as CSSMathMin with the same variadic constructor shape and read-only
        /// values property as CSSMathMax.
        /// </summary>
        private static void R54(AngleSharp.Scripting.DomRegistry registry)
        {
            registry.Type<AngleSharp.Css.TypedOm.CssMathMin>("CSSMathMin").Inherits<AngleSharp.Css.TypedOm.CssMathValue>().Constructor(a => new AngleSharp.Css.TypedOm.CssMathMin(Rest<AngleSharp.Css.TypedOm.CssNumericValue>(a, 0)), new AngleSharp.Scripting.DomSignature(0, true, typeof(AngleSharp.Css.TypedOm.CssNumericValue[]))).Static("parse", a => AngleSharp.Css.TypedOm.CssNumericValue.Parse(a.Get<String>(0)), new AngleSharp.Scripting.DomSignature(1, false, typeof(String))).Static("parseAll", a => AngleSharp.Css.TypedOm.CssStyleValue.ParseAll(a.Get<String>(0), a.Get<String>(1)), new AngleSharp.Scripting.DomSignature(2, false, typeof(String), typeof(String))).Property("values", t => t.Values, null, AngleSharp.Scripting.DomPropertyFlags.None).Method("toString", (t, a) => t.ToString(), new AngleSharp.Scripting.DomSignature());
        }

        /// <summary>
        /// Binds CssMathNegate as CSSMathNegate, shaped like CSSMathInvert: one required numeric
        /// operand exposed through a read-only value property.
        /// </summary>
        private static void R55(AngleSharp.Scripting.DomRegistry registry)
        {
            registry.Type<AngleSharp.Css.TypedOm.CssMathNegate>("CSSMathNegate").Inherits<AngleSharp.Css.TypedOm.CssMathValue>().Constructor(a => new AngleSharp.Css.TypedOm.CssMathNegate(a.Get<AngleSharp.Css.TypedOm.CssNumericValue>(0)), new AngleSharp.Scripting.DomSignature(1, false, typeof(AngleSharp.Css.TypedOm.CssNumericValue))).Static("parse", a => AngleSharp.Css.TypedOm.CssNumericValue.Parse(a.Get<String>(0)), new AngleSharp.Scripting.DomSignature(1, false, typeof(String))).Static("parseAll", a => AngleSharp.Css.TypedOm.CssStyleValue.ParseAll(a.Get<String>(0), a.Get<String>(1)), new AngleSharp.Scripting.DomSignature(2, false, typeof(String), typeof(String))).Property("value", t => t.Value, null, AngleSharp.Scripting.DomPropertyFlags.None).Method("toString", (t, a) => t.ToString(), new AngleSharp.Scripting.DomSignature());
        }

        /// <summary>
        /// Binds CssMathProduct as CSSMathProduct; its constructor gathers every argument from
        /// position 0 through Rest, as CSSMathMax does.
        /// </summary>
        private static void R56(AngleSharp.Scripting.DomRegistry registry)
        {
            registry.Type<AngleSharp.Css.TypedOm.CssMathProduct>("CSSMathProduct").Inherits<AngleSharp.Css.TypedOm.CssMathValue>().Constructor(a => new AngleSharp.Css.TypedOm.CssMathProduct(Rest<AngleSharp.Css.TypedOm.CssNumericValue>(a, 0)), new AngleSharp.Scripting.DomSignature(0, true, typeof(AngleSharp.Css.TypedOm.CssNumericValue[]))).Static("parse", a => AngleSharp.Css.TypedOm.CssNumericValue.Parse(a.Get<String>(0)), new AngleSharp.Scripting.DomSignature(1, false, typeof(String))).Static("parseAll", a => AngleSharp.Css.TypedOm.CssStyleValue.ParseAll(a.Get<String>(0), a.Get<String>(1)), new AngleSharp.Scripting.DomSignature(2, false, typeof(String), typeof(String))).Property("values", t => t.Values, null, AngleSharp.Scripting.DomPropertyFlags.None).Method("toString", (t, a) => t.ToString(), new AngleSharp.Scripting.DomSignature());
        }

        /// <summary>
        /// Binds CssMathSum as CSSMathSum, the variadic sibling of CSSMathProduct with the same
        /// statics and read-only values.
        /// </summary>
        private static void R57(AngleSharp.Scripting.DomRegistry registry)
        {
            registry.Type<AngleSharp.Css.TypedOm.CssMathSum>("CSSMathSum").Inherits<AngleSharp.Css.TypedOm.CssMathValue>().Constructor(a => new AngleSharp.Css.TypedOm.CssMathSum(Rest<AngleSharp.Css.TypedOm.CssNumericValue>(a, 0)), new AngleSharp.Scripting.DomSignature(0, true, typeof(AngleSharp.Css.TypedOm.CssNumericValue[]))).Static("parse", a => AngleSharp.Css.TypedOm.CssNumericValue.Parse(a.Get<String>(0)), new AngleSharp.Scripting.DomSignature(1, false, typeof(String))).Static("parseAll", a => AngleSharp.Css.TypedOm.CssStyleValue.ParseAll(a.Get<String>(0), a.Get<String>(1)), new AngleSharp.Scripting.DomSignature(2, false, typeof(String), typeof(String))).Property("values", t => t.Values, null, AngleSharp.Scripting.DomPropertyFlags.None).Method("toString", (t, a) => t.ToString(), new AngleSharp.Scripting.DomSignature());
        }

        /// <summary>
        /// Binds the shared base CSSMathValue under CSSNumericValue; it registers no constructor,
        /// only the statics, a read-only operator property and toString.
        /// </summary>
        private static void R58(AngleSharp.Scripting.DomRegistry registry)
        {
            registry.Type<AngleSharp.Css.TypedOm.CssMathValue>("CSSMathValue").Inherits<AngleSharp.Css.TypedOm.CssNumericValue>().Static("parse", a => AngleSharp.Css.TypedOm.CssNumericValue.Parse(a.Get<String>(0)), new AngleSharp.Scripting.DomSignature(1, false, typeof(String))).Static("parseAll", a => AngleSharp.Css.TypedOm.CssStyleValue.ParseAll(a.Get<String>(0), a.Get<String>(1)), new AngleSharp.Scripting.DomSignature(2, false, typeof(String), typeof(String))).Property("operator", t => t.Operator, null, AngleSharp.Scripting.DomPropertyFlags.None).Method("toString", (t, a) => t.ToString(), new AngleSharp.Scripting.DomSignature());
        }

        /// <summary>
        /// Binds CssMatrixComponent as CSSMatrixComponent under CSSTransformComponent.
        /// </summary>
        private static void R59(AngleSharp.Scripting.DomRegistry registry)
        {
            // The signature lists two parameter types but a leading count of 1, and the second
            // argument is read with Get<Boolean>(1, false), so scripts may omit it and get false.
            // Unlike the math types, matrix has a setter, so scripts can replace it after
            // construction.
            registry.Type<AngleSharp.Css.TypedOm.CssMatrixComponent>("CSSMatrixComponent").Inherits<AngleSharp.Css.TypedOm.CssTransformComponent>().Constructor(a => new AngleSharp.Css.TypedOm.CssMatrixComponent(a.Get<AngleSharp.Css.Values.TransformMatrix>(0), a.Get<Boolean>(1, false)), new AngleSharp.Scripting.DomSignature(1, false, typeof(AngleSharp.Css.Values.TransformMatrix), typeof(Boolean))).Property("matrix", t => t.Matrix, (t, v) => t.Matrix = v, AngleSharp.Scripting.DomPropertyFlags.None).Method("toString", (t, a) => t.ToString(), new AngleSharp.Scripting.DomSignature());
        }

        /// <summary>
        /// Binds CssNumericArray as CSSNumericArray with no base type and no constructor.
        /// </summary>
        private static void R60(AngleSharp.Scripting.DomRegistry registry)
        {
            // Elements can be reached three ways: item(i), the indexer and collection enumeration.
            // All three read through t[i], so bounds handling is whatever that indexer does, and
            // length supplies the collection's count.
            registry.Type<AngleSharp.Css.TypedOm.CssNumericArray>("CSSNumericArray").Method("item", (t, a) => t[a.Get<Int32>(0)], new AngleSharp.Scripting.DomSignature(1, false, typeof(Int32))).Property("length", t => t.Length, null, AngleSharp.Scripting.DomPropertyFlags.None).Indexer((t, i) => t[i]).Collection(t => t.Length, (t, i) => t[i]);
        }

        /// <summary>
        /// Binds CssNumericType as CSSNumericType with eight read-only properties and no
        /// constructor or methods.
        /// </summary>
        private static void R61(AngleSharp.Scripting.DomRegistry registry)
        {
            registry.Type<AngleSharp.Css.TypedOm.CssNumericType>("CSSNumericType").Property("length", t => t.Length, null, AngleSharp.Scripting.DomPropertyFlags.None).Property("angle", t => t.Angle, null, AngleSharp.Scripting.DomPropertyFlags.None).Property("time", t => t.Time, null, AngleSharp.Scripting.DomPropertyFlags.None).Property("frequency", t => t.Frequency, null, AngleSharp.Scripting.DomPropertyFlags.None).Property("resolution", t => t.Resolution, null, AngleSharp.Scripting.DomPropertyFlags.None).Property("flex", t => t.Flex, null, AngleSharp.Scripting.DomPropertyFlags.None).Property("percent", t => t.Percent, null, AngleSharp.Scripting.DomPropertyFlags.None).Property("percentHint", t => t.PercentHint, null, AngleSharp.Scripting.DomPropertyFlags.None);
        }

        /// <summary>
        /// Binds the numeric base type CSSNumericValue under CSSStyleValue, again without a
        /// constructor.
        /// </summary>
        private static void R62(AngleSharp.Scripting.DomRegistry registry)
        {
            // add, sub, mul, div, min, max and equals are all variadic with no required arguments,
            // and each forwards the gathered array to the matching C# method on the receiver. to
            // takes exactly one unit string, toSum takes any number of unit strings, and type
            // takes none.
            registry.Type<AngleSharp.Css.TypedOm.CssNumericValue>("CSSNumericValue").Inherits<AngleSharp.Css.TypedOm.CssStyleValue>().Static("parse", a => AngleSharp.Css.TypedOm.CssNumericValue.Parse(a.Get<String>(0)), new AngleSharp.Scripting.DomSignature(1, false, typeof(String))).Static("parseAll", a => AngleSharp.Css.TypedOm.CssStyleValue.ParseAll(a.Get<String>(0), a.Get<String>(1)), new AngleSharp.Scripting.DomSignature(2, false, typeof(String), typeof(String))).Method("add", (t, a) => t.Add(Rest<AngleSharp.Css.TypedOm.CssNumericValue>(a, 0)), new AngleSharp.Scripting.DomSignature(0, true, typeof(AngleSharp.Css.TypedOm.CssNumericValue[]))).Method("sub", (t, a) => t.Sub(Rest<AngleSharp.Css.TypedOm.CssNumericValue>(a, 0)), new AngleSharp.Scripting.DomSignature(0, true, typeof(AngleSharp.Css.TypedOm.CssNumericValue[]))).Method("mul", (t, a) => t.Mul(Rest<AngleSharp.Css.TypedOm.CssNumericValue>(a, 0)), new AngleSharp.Scripting.DomSignature(0, true, typeof(AngleSharp.Css.TypedOm.CssNumericValue[]))).Method("div", (t, a) => t.Div(Rest<AngleSharp.Css.TypedOm.CssNumericValue>(a, 0)), new AngleSharp.Scripting.DomSignature(0, true, typeof(AngleSharp.Css.TypedOm.CssNumericValue[]))).Method("min", (t, a) => t.Min(Rest<AngleSharp.Css.TypedOm.CssNumericValue>(a, 0)), new AngleSharp.Scripting.DomSignature(0, true, typeof(AngleSharp.Css.TypedOm.CssNumericValue[]))).Method("max", (t, a) => t.Max(Rest<AngleSharp.Css.TypedOm.CssNumericValue>(a, 0)), new AngleSharp.Scripting.DomSignature(0, true, typeof(AngleSharp.Css.TypedOm.CssNumericValue[]))).Method("equals", (t, a) => t.Equals(Rest<AngleSharp.Css.TypedOm.CssNumericValue>(a, 0)), new AngleSharp.Scripting.DomSignature(0, true, typeof(AngleSharp.Css.TypedOm.CssNumericValue[]))).Method("to", (t, a) => t.To(a.Get<String>(0)), new AngleSharp.Scripting.DomSignature(1, false, typeof(String))).Method("toSum", (t, a) => t.ToSum(Rest<String>(a, 0)), new AngleSharp.Scripting.DomSignature(0, true, typeof(String[]))).Method("type", (t, a) => t.Type(), new AngleSharp.Scripting.DomSignature()).Method("toString", (t, a) => t.ToString(), new AngleSharp.Scripting.DomSignature());
        }

        /// <summary>
        /// Binds CssPerspective as CSSPerspective under CSSTransformComponent.
        /// </summary>
        private static void R63(AngleSharp.Scripting.DomRegistry registry)
        {
            // The constructor takes a general CssStyleValue rather than a numeric value, and
            // length is writable through its setter.
            registry.Type<AngleSharp.Css.TypedOm.CssPerspective>("CSSPerspective").Inherits<AngleSharp.Css.TypedOm.CssTransformComponent>().Constructor(a => new AngleSharp.Css.TypedOm.CssPerspective(a.Get<AngleSharp.Css.TypedOm.CssStyleValue>(0)), new AngleSharp.Scripting.DomSignature(1, false, typeof(AngleSharp.Css.TypedOm.CssStyleValue))).Property("length", t => t.Length, (t, v) => t.Length = v, AngleSharp.Scripting.DomPropertyFlags.None).Method("toString", (t, a) => t.ToString(), new AngleSharp.Scripting.DomSignature());
        }
    }
}
