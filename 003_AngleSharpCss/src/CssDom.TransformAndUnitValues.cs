/*
 * Makes CSS Typed OM value and transform classes visible to scripts by registering each one with a
 * DomRegistry under its script-facing name. Each registration method chains calls that set the
 * base type, the constructors, the static parse helpers, the properties and the instance methods.
 * Each script member forwards to a lambda over the .NET instance or the argument list, and each
 * constructor or method carries a DomSignature that lists the argument types it accepts.
 * Subclasses register parse and parseAll again on their own types, so scripts can call these
 * statics on the subclass as well as on CSSStyleValue.
 */
using System;

namespace AngleSharp.Css
{
    public static partial class CssDom
    {
        /// <summary>
        /// Registers CSSPositionValue as a subtype of CSSStyleValue, built from two numeric values
        /// read from argument slots 0 and 1.
        /// </summary>
        static void R64(global::AngleSharp.Scripting.DomRegistry registry)
        {
            // parse and parseAll both forward to CssStyleValue with two string arguments, so
            // calling them on this type gives the same result as calling them on CSSStyleValue.
            // The x and y properties pass both reads and writes straight through to the instance.
            registry.Type<global::AngleSharp.Css.TypedOm.CssPositionValue>("CSSPositionValue")
                .Inherits<global::AngleSharp.Css.TypedOm.CssStyleValue>()
                .Constructor(a => new global::AngleSharp.Css.TypedOm.CssPositionValue(a.Get<global::AngleSharp.Css.TypedOm.CssNumericValue>(0), a.Get<global::AngleSharp.Css.TypedOm.CssNumericValue>(1)), new global::AngleSharp.Scripting.DomSignature(2, false,new Type[]{typeof(global::AngleSharp.Css.TypedOm.CssNumericValue),typeof(global::AngleSharp.Css.TypedOm.CssNumericValue)}))
                .Static("parse", a => global::AngleSharp.Css.TypedOm.CssStyleValue.Parse(a.Get<string>(0), a.Get<string>(1)), new global::AngleSharp.Scripting.DomSignature(2, false,new Type[]{typeof(string),typeof(string)}))
                .Static("parseAll", a => global::AngleSharp.Css.TypedOm.CssStyleValue.ParseAll(a.Get<string>(0), a.Get<string>(1)), new global::AngleSharp.Scripting.DomSignature(2, false,new Type[]{typeof(string),typeof(string)}))
                .Property("x", t => t.X, (t,v) => t.X = v)
                .Property("y", t => t.Y, (t,v) => t.Y = v)
                .Method("toString", (t,a) => t.ToString(), new global::AngleSharp.Scripting.DomSignature(Array.Empty<Type>()))
                ;
        }
        /// <summary>
        /// Registers CSSRotate with two constructor overloads, one taking a single numeric value
        /// and one taking four, each with its own DomSignature.
        /// </summary>
        static void R65(global::AngleSharp.Scripting.DomRegistry registry)
        {
            // The first number in each signature equals its argument count here (1 and 4), and
            // every argument is read without a default, so each overload needs all of its
            // arguments. All four properties, including angle, can be both read and written from
            // script.
            registry.Type<global::AngleSharp.Css.TypedOm.CssRotate>("CSSRotate")
                .Inherits<global::AngleSharp.Css.TypedOm.CssTransformComponent>()
                .Constructor(a => new global::AngleSharp.Css.TypedOm.CssRotate(a.Get<global::AngleSharp.Css.TypedOm.CssNumericValue>(0)), new global::AngleSharp.Scripting.DomSignature(1, false,new Type[]{typeof(global::AngleSharp.Css.TypedOm.CssNumericValue)}))
                .Constructor(a => new global::AngleSharp.Css.TypedOm.CssRotate(a.Get<global::AngleSharp.Css.TypedOm.CssNumericValue>(0), a.Get<global::AngleSharp.Css.TypedOm.CssNumericValue>(1), a.Get<global::AngleSharp.Css.TypedOm.CssNumericValue>(2), a.Get<global::AngleSharp.Css.TypedOm.CssNumericValue>(3)), new global::AngleSharp.Scripting.DomSignature(4, false,new Type[]{typeof(global::AngleSharp.Css.TypedOm.CssNumericValue),typeof(global::AngleSharp.Css.TypedOm.CssNumericValue),typeof(global::AngleSharp.Css.TypedOm.CssNumericValue),typeof(global::AngleSharp.Css.TypedOm.CssNumericValue)}))
                .Property("x", t => t.X, (t,v) => t.X = v)
                .Property("y", t => t.Y, (t,v) => t.Y = v)
                .Property("z", t => t.Z, (t,v) => t.Z = v)
                .Property("angle", t => t.Angle, (t,v) => t.Angle = v)
                .Method("toString", (t,a) => t.ToString(), new global::AngleSharp.Scripting.DomSignature(Array.Empty<Type>()))
                ;
        }
        /// <summary>
        /// Registers CSSScale, whose third constructor argument is optional.
        /// </summary>
        static void R66(global::AngleSharp.Scripting.DomRegistry registry)
        {
            // The signature lists three parameter types but gives 2 as its first number, and slot
            // 2 is read with a null default. So new CSSScale(a, b) passes null as the third value,
            // and new CSSScale(a, b, c) passes c.
            registry.Type<global::AngleSharp.Css.TypedOm.CssScale>("CSSScale")
                .Inherits<global::AngleSharp.Css.TypedOm.CssTransformComponent>()
                .Constructor(a => new global::AngleSharp.Css.TypedOm.CssScale(a.Get<global::AngleSharp.Css.TypedOm.CssNumericValue>(0), a.Get<global::AngleSharp.Css.TypedOm.CssNumericValue>(1), a.Get<global::AngleSharp.Css.TypedOm.CssNumericValue>(2, null)), new global::AngleSharp.Scripting.DomSignature(2, false,new Type[]{typeof(global::AngleSharp.Css.TypedOm.CssNumericValue),typeof(global::AngleSharp.Css.TypedOm.CssNumericValue),typeof(global::AngleSharp.Css.TypedOm.CssNumericValue)}))
                .Property("x", t => t.X, (t,v) => t.X = v)
                .Property("y", t => t.Y, (t,v) => t.Y = v)
                .Property("z", t => t.Z, (t,v) => t.Z = v)
                .Method("toString", (t,a) => t.ToString(), new global::AngleSharp.Scripting.DomSignature(Array.Empty<Type>()))
                ;
        }
        /// <summary>
        /// Registers CSSSkew with a two-argument constructor and two read-write properties that
        /// forward to Ax and Ay.
        /// </summary>
        static void R67(global::AngleSharp.Scripting.DomRegistry registry)
        {
            // Both constructor arguments are read without a default, matching the signature's
            // first number of 2.
            registry.Type<global::AngleSharp.Css.TypedOm.CssSkew>("CSSSkew")
                .Inherits<global::AngleSharp.Css.TypedOm.CssTransformComponent>()
                .Constructor(a => new global::AngleSharp.Css.TypedOm.CssSkew(a.Get<global::AngleSharp.Css.TypedOm.CssNumericValue>(0), a.Get<global::AngleSharp.Css.TypedOm.CssNumericValue>(1)), new global::AngleSharp.Scripting.DomSignature(2, false,new Type[]{typeof(global::AngleSharp.Css.TypedOm.CssNumericValue),typeof(global::AngleSharp.Css.TypedOm.CssNumericValue)}))
                .Property("ax", t => t.Ax, (t,v) => t.Ax = v)
                .Property("ay", t => t.Ay, (t,v) => t.Ay = v)
                .Method("toString", (t,a) => t.ToString(), new global::AngleSharp.Scripting.DomSignature(Array.Empty<Type>()))
                ;
        }
        /// <summary>
        /// Registers CSSSkewX: a single-argument constructor and one read-write property, ax.
        /// </summary>
        static void R68(global::AngleSharp.Scripting.DomRegistry registry)
        {
            // Unlike CSSSkew, only ax is exposed, so a script that reads ay on this type gets
            // nothing from this registration.
            registry.Type<global::AngleSharp.Css.TypedOm.CssSkewX>("CSSSkewX")
                .Inherits<global::AngleSharp.Css.TypedOm.CssTransformComponent>()
                .Constructor(a => new global::AngleSharp.Css.TypedOm.CssSkewX(a.Get<global::AngleSharp.Css.TypedOm.CssNumericValue>(0)), new global::AngleSharp.Scripting.DomSignature(1, false,new Type[]{typeof(global::AngleSharp.Css.TypedOm.CssNumericValue)}))
                .Property("ax", t => t.Ax, (t,v) => t.Ax = v)
                .Method("toString", (t,a) => t.ToString(), new global::AngleSharp.Scripting.DomSignature(Array.Empty<Type>()))
                ;
        }
        /// <summary>
        /// Registers CSSSkewY, the counterpart of CSSSkewX that exposes only ay.
        /// </summary>
        static void R69(global::AngleSharp.Scripting.DomRegistry registry)
        {
            // The constructor takes one numeric value from slot 0, and the ay property forwards
            // both reads and writes to Ay.
            registry.Type<global::AngleSharp.Css.TypedOm.CssSkewY>("CSSSkewY")
                .Inherits<global::AngleSharp.Css.TypedOm.CssTransformComponent>()
                .Constructor(a => new global::AngleSharp.Css.TypedOm.CssSkewY(a.Get<global::AngleSharp.Css.TypedOm.CssNumericValue>(0)), new global::AngleSharp.Scripting.DomSignature(1, false,new Type[]{typeof(global::AngleSharp.Css.TypedOm.CssNumericValue)}))
                .Property("ay", t => t.Ay, (t,v) => t.Ay = v)
                .Method("toString", (t,a) => t.ToString(), new global::AngleSharp.Scripting.DomSignature(Array.Empty<Type>()))
                ;
        }
        /// <summary>
        /// Registers the base CSSStyleValue type, which the position, transform-list and unit
        /// registrations name through Inherits.
        /// </summary>
        static void R70(global::AngleSharp.Scripting.DomRegistry registry)
        {
            // No constructor is registered for this type, so scripts reach instances only through
            // parse, parseAll or values returned by other members. parse and parseAll each take a
            // pair of strings from slots 0 and 1.
            registry.Type<global::AngleSharp.Css.TypedOm.CssStyleValue>("CSSStyleValue")
                .Static("parse", a => global::AngleSharp.Css.TypedOm.CssStyleValue.Parse(a.Get<string>(0), a.Get<string>(1)), new global::AngleSharp.Scripting.DomSignature(2, false,new Type[]{typeof(string),typeof(string)}))
                .Static("parseAll", a => global::AngleSharp.Css.TypedOm.CssStyleValue.ParseAll(a.Get<string>(0), a.Get<string>(1)), new global::AngleSharp.Scripting.DomSignature(2, false,new Type[]{typeof(string),typeof(string)}))
                .Method("toString", (t,a) => t.ToString(), new global::AngleSharp.Scripting.DomSignature(Array.Empty<Type>()))
                ;
        }
        /// <summary>
        /// Registers the base type that CSSRotate, CSSScale, CSSSkew, CSSSkewX, CSSSkewY and
        /// CSSTranslate name through Inherits.
        /// </summary>
        static void R71(global::AngleSharp.Scripting.DomRegistry registry)
        {
            // is2D is read-write here, while CSSTransformValue exposes is2D read-only. toMatrix
            // forwards to ToMatrix with no arguments, and no constructor is registered.
            registry.Type<global::AngleSharp.Css.TypedOm.CssTransformComponent>("CSSTransformComponent")
                .Property("is2D", t => t.Is2D, (t,v) => t.Is2D = v)
                .Method("toMatrix", (t,a) => t.ToMatrix(), new global::AngleSharp.Scripting.DomSignature(Array.Empty<Type>()))
                .Method("toString", (t,a) => t.ToString(), new global::AngleSharp.Scripting.DomSignature(Array.Empty<Type>()))
                ;
        }
        /// <summary>
        /// Registers CSSTransformValue, a list of transform components that scripts can reach in
        /// three ways: item(i), bracket indexing, and iteration.
        /// </summary>
        static void R72(global::AngleSharp.Scripting.DomRegistry registry)
        {
            // The constructor takes one argument, a sequence of components read as IEnumerable.
            // The item method, the Indexer and the Collection accessor all use the same t[i]
            // lookup, so an out-of-range index behaves the same way through each of them.
            // Collection uses Length as the count, so iterating a list of three components visits
            // indices 0, 1 and 2. Because length and is2D have only getters, scripts cannot write
            // them.
            registry.Type<global::AngleSharp.Css.TypedOm.CssTransformValue>("CSSTransformValue")
                .Inherits<global::AngleSharp.Css.TypedOm.CssStyleValue>()
                .Constructor(a => new global::AngleSharp.Css.TypedOm.CssTransformValue(a.Get<global::System.Collections.Generic.IEnumerable<global::AngleSharp.Css.TypedOm.CssTransformComponent>>(0)), new global::AngleSharp.Scripting.DomSignature(1, false,new Type[]{typeof(global::System.Collections.Generic.IEnumerable<global::AngleSharp.Css.TypedOm.CssTransformComponent>)}))
                .Static("parse", a => global::AngleSharp.Css.TypedOm.CssStyleValue.Parse(a.Get<string>(0), a.Get<string>(1)), new global::AngleSharp.Scripting.DomSignature(2, false,new Type[]{typeof(string),typeof(string)}))
                .Static("parseAll", a => global::AngleSharp.Css.TypedOm.CssStyleValue.ParseAll(a.Get<string>(0), a.Get<string>(1)), new global::AngleSharp.Scripting.DomSignature(2, false,new Type[]{typeof(string),typeof(string)}))
                .Method("item", (t,a) => t[a.Get<int>(0)], new global::AngleSharp.Scripting.DomSignature(1, false,new Type[]{typeof(int)}))
                .Property("length", t => t.Length)
                .Property("is2D", t => t.Is2D)
                .Method("toMatrix", (t,a) => t.ToMatrix(), new global::AngleSharp.Scripting.DomSignature(Array.Empty<Type>()))
                .Method("toString", (t,a) => t.ToString(), new global::AngleSharp.Scripting.DomSignature(Array.Empty<Type>()))
                .Indexer((t,i) => t[i])
                .Collection(t => t.Length, (t,i) => t[i])
                ;
        }
        /// <summary>
        /// Registers CSSTranslate, whose constructor mirrors CSSScale's: two numeric values are
        /// required and a third is optional.
        /// </summary>
        static void R73(global::AngleSharp.Scripting.DomRegistry registry)
        {
            // Slot 2 is read with a null default, so the two-argument form passes null as its
            // third value. The x, y and z properties can all be read and written.
            registry.Type<global::AngleSharp.Css.TypedOm.CssTranslate>("CSSTranslate")
                .Inherits<global::AngleSharp.Css.TypedOm.CssTransformComponent>()
                .Constructor(a => new global::AngleSharp.Css.TypedOm.CssTranslate(a.Get<global::AngleSharp.Css.TypedOm.CssNumericValue>(0), a.Get<global::AngleSharp.Css.TypedOm.CssNumericValue>(1), a.Get<global::AngleSharp.Css.TypedOm.CssNumericValue>(2, null)), new global::AngleSharp.Scripting.DomSignature(2, false,new Type[]{typeof(global::AngleSharp.Css.TypedOm.CssNumericValue),typeof(global::AngleSharp.Css.TypedOm.CssNumericValue),typeof(global::AngleSharp.Css.TypedOm.CssNumericValue)}))
                .Property("x", t => t.X, (t,v) => t.X = v)
                .Property("y", t => t.Y, (t,v) => t.Y = v)
                .Property("z", t => t.Z, (t,v) => t.Z = v)
                .Method("toString", (t,a) => t.ToString(), new global::AngleSharp.Scripting.DomSignature(Array.Empty<Type>()))
                ;
        }
        /// <summary>
        /// Registers CSSUnitValue as a subtype of CSSNumericValue, built from a double and a
        /// string.
        /// </summary>
        static void R74(global::AngleSharp.Scripting.DomRegistry registry)
        {
            // parse here forwards to CssNumericValue.Parse with one string, whereas parseAll still
            // forwards to CssStyleValue.ParseAll with two strings, so the two statics take
            // different argument counts. value can be both read and written, while unit has only a
            // getter, so a unit is fixed once the constructor sets it.
            registry.Type<global::AngleSharp.Css.TypedOm.CssUnitValue>("CSSUnitValue")
                .Inherits<global::AngleSharp.Css.TypedOm.CssNumericValue>()
                .Constructor(a => new global::AngleSharp.Css.TypedOm.CssUnitValue(a.Get<double>(0), a.Get<string>(1)), new global::AngleSharp.Scripting.DomSignature(2, false,new Type[]{typeof(double),typeof(string)}))
                .Static("parse", a => global::AngleSharp.Css.TypedOm.CssNumericValue.Parse(a.Get<string>(0)), new global::AngleSharp.Scripting.DomSignature(1, false,new Type[]{typeof(string)}))
                .Static("parseAll", a => global::AngleSharp.Css.TypedOm.CssStyleValue.ParseAll(a.Get<string>(0), a.Get<string>(1)), new global::AngleSharp.Scripting.DomSignature(2, false,new Type[]{typeof(string),typeof(string)}))
                .Property("value", t => t.Value, (t,v) => t.Value = v)
                .Property("unit", t => t.Unit)
                .Method("toString", (t,a) => t.ToString(), new global::AngleSharp.Scripting.DomSignature(Array.Empty<Type>()))
                ;
        }
    }
}
