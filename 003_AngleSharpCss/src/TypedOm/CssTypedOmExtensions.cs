using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using AngleSharp.Css.Dom;
using AngleSharp.Css.Values;
using AngleSharp.Dom;

namespace AngleSharp.Css.TypedOm
{
    /// <summary>
    /// Helpers to reach the typed, computed face of already existing values.
    /// </summary>
    public static class CssTypedOmExtensions
    {
        // CSSStyleDeclaration exposes no attachable property, so the mutable
        // maps are kept in weak tables instead: the binding lives as long as
        // the declaration does and repeated lookups return the very same
        // instance.
        private static readonly ConditionalWeakTable<ICssStyleDeclaration, IStylePropertyMap> Maps =
            new ConditionalWeakTable<ICssStyleDeclaration, IStylePropertyMap>();

        /// <summary>
        /// The mutable style map bound to the provided declaration. Repeated
        /// calls return the same instance.
        /// </summary>
        public static IStylePropertyMap GetStyleMap(this ICssStyleDeclaration declaration)
        {
            if (declaration is null)
            {
                throw new ArgumentNullException(nameof(declaration));
            }

            // The weak table creates the map at most once per declaration and lets it be collected
            // together with the declaration.
            return Maps.GetValue(declaration, m => new StylePropertyMap(m, null));
        }

        /// <summary>
        /// The mutable style map bound to a declaration of the provided
        /// document, so relative lengths can be resolved against the document
        /// root element.
        /// </summary>
        internal static IStylePropertyMap GetStyleMap(this ICssStyleDeclaration declaration, IDocument document)
        {
            var map = declaration.GetStyleMap();

            // The first document supplied wins; later calls never replace an already set document.
            if (map is StylePropertyMapReadOnly readonlyMap && readonlyMap.Document is null)
            {
                readonlyMap.Document = document;
            }

            return map;
        }

        /// <summary>
        /// The immutable style map bound to the provided declaration.
        /// </summary>
        public static IStylePropertyMapReadOnly GetReadOnlyStyleMap(this ICssStyleDeclaration declaration)
        {
            if (declaration is null)
            {
                throw new ArgumentNullException(nameof(declaration));
            }

            // Unlike the mutable map, a new read-only map is created on every call.
            return new StylePropertyMapReadOnly(declaration, null, false);
        }

        /// <summary>
        /// Reifies a parsed property value into the typed values it stands for.
        /// References remain as unparsed values.
        /// </summary>
        public static IReadOnlyList<CssStyleValue> ToStyleValues(this ICssProperty property)
        {
            if (property is null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            // The raw value is used, so references such as var() survive as unparsed values.
            return CssStyleValueReifier.ReifyAll(property.Name, property.RawValue);
        }

        /// <summary>
        /// Reifies the first value of the property, if any.
        /// </summary>
        public static CssStyleValue? ToStyleValue(this ICssProperty property)
        {
            var values = property.ToStyleValues();
            // A property without a value yields null instead of throwing.
            return values.Count > 0 ? values[0] : null;
        }

        /// <summary>
        /// Reifies a value on behalf of the provided property.
        /// </summary>
        public static CssStyleValue? ToStyleValue(this ICssValue value, string property)
        {
            if (value is null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // The property name is normalized first, so differently written names reach the same
            // custom-property and keyword handling.
            return CssStyleValueReifier.Reify(TypedOmProperties.Normalize(property), value);
        }
    }
}
