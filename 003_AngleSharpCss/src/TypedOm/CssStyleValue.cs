using AngleSharp.Attributes;
using AngleSharp.Css.Dom;
using System;
using System.Collections.Generic;

namespace AngleSharp.Css.TypedOm
{
    /// <summary>
    /// Base class for typed CSS style values.
    /// </summary>
    /// <see href="https://drafts.css-houdini.org/css-typed-om/#CSSStyleValue" />
    [DomName("CSSStyleValue")]
    public abstract class CssStyleValue
    {
        /// <summary>
        /// The internal constructor keeps the hierarchy closed: only types inside this library can
        /// derive from it.
        /// </summary>
        internal CssStyleValue()
        {
        }

        /// <summary>
        /// Gets the serialized form of the value.
        /// </summary>
        public abstract override String ToString();

        /// <summary>
        /// Parses a CSS property value.
        /// </summary>
        /// <param name="property">The CSS property name.</param>
        /// <param name="cssText">The raw CSS value.</param>
        /// <returns>The parsed CSSStyleValue.</returns>
        [DomName("parse")]
        public static CssStyleValue Parse(String property, String cssText)
        {
            return Parse(property, cssText, context: null);
        }

        /// <summary>
        /// Parses a CSS property value with an optional browsing context.
        /// </summary>
        /// <param name="property">The CSS property name.</param>
        /// <param name="cssText">The raw CSS value.</param>
        /// <param name="context">An optional browsing context holding registrations.</param>
        /// <returns>The parsed CSSStyleValue.</returns>
        public static CssStyleValue Parse(String property, String cssText, IBrowsingContext? context)
        {
            // This returns only the first reified value. It assumes ReifyAll never returns an
            // empty list; an empty list would throw here.
            return ParseAll(property, cssText, context)[0];
        }

        /// <summary>
        /// Parses a CSS property value.
        /// </summary>
        /// <param name="property">The CSS property name.</param>
        /// <param name="cssText">The raw CSS value.</param>
        /// <returns>The parsed list of CSSStyleValues.</returns>
        [DomName("parseAll")]
        public static IReadOnlyList<CssStyleValue> ParseAll(String property, String cssText)
        {
            return ParseAll(property, cssText, context: null);
        }

        /// <summary>
        /// Parses a CSS property value with an optional browsing context.
        /// </summary>
        /// <param name="property">The CSS property name.</param>
        /// <param name="cssText">The raw CSS value.</param>
        /// <param name="context">An optional browsing context holding registrations.</param>
        /// <returns>The parsed list of CSSStyleValues.</returns>
        public static IReadOnlyList<CssStyleValue> ParseAll(String property, String cssText, IBrowsingContext? context)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            if (cssText == null)
            {
                throw new ArgumentNullException(nameof(cssText));
            }

            // The property name is normalized only for the registration lookup. Parse and ReifyAll
            // still receive the name as given or as parsed.
            var registration = TypedOmProperties.GetRegistration(context, TypedOmProperties.Normalize(property));
            var value = TypedOmProperties.Parse(context, property, cssText, registration);
            return CssStyleValueReifier.ReifyAll(value.Name, value.RawValue, registration);
        }
    }
}
