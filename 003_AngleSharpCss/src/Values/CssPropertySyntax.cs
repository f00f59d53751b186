/*
 * Parses the syntax descriptor of a registered custom property into alternatives separated by '|'.
 * Each alternative is a data type in angle brackets or a literal identifier, optionally followed
 * by '#' for a comma-separated list or '+' for a space-separated list. Each alternative becomes a
 * value converter, and Match reparses a value's CSS text against them in order, returning the
 * first full match. A lone '*' yields the universal syntax, which accepts any value. Static
 * helpers tokenize raw text to detect var(), env() or attr() references and font-relative or
 * root-relative units.
 */
using AngleSharp.Css.Converters;
using AngleSharp.Css.Dom;
using AngleSharp.Css.Parser;
using AngleSharp.Css.Parser.Tokens;
using AngleSharp.Text;
using System;
using System.Collections.Generic;

namespace AngleSharp.Css.Values
{
    sealed class CssPropertySyntax
    {
        #region Fields

        /// <summary>
        /// Data type names inside angle brackets, looked up case-sensitively; a name not listed
        /// here makes the whole syntax invalid. The image entry tries URL, gradient, image-set and
        /// paint parsing in that order.
        /// </summary>
        static readonly Dictionary<String, IValueConverter> DataTypes = new Dictionary<String, IValueConverter>(StringComparer.Ordinal)
        {
            { "length", ValueConverters.LengthConverter },
            { "number", ValueConverters.NumberConverter },
            { "percentage", ValueConverters.PercentConverter },
            { "length-percentage", ValueConverters.LengthOrPercentConverter },
            { "color", ValueConverters.CurrentColorConverter },
            { "image", ValueConverters.Or(ValueConverters.UrlConverter, ValueConverters.GradientConverter, new ClassValueConverter<ICssImageValue>(CompoundParser.ParseImageSet), new ClassValueConverter<ICssImageValue>(CompoundParser.ParsePaint)) },
            { "url", ValueConverters.UrlConverter },
            { "integer", ValueConverters.IntegerConverter },
            { "angle", new ClassValueConverter<ICssValue>(UnitParser.ParseAngleOrCalc) },
            { "time", ValueConverters.TimeConverter },
            { "resolution", ValueConverters.ResolutionConverter },
            { "transform-function", ValueConverters.TransformConverter },
            { "transform-list", ValueConverters.TransformConverter.Many(1, UInt16.MaxValue) },
            { "custom-ident", new IdentConverter(null) },
            { "string", ValueConverters.StringConverter },
        };

        /// <summary>
        /// Font-relative units for the element or for the root; a dimension in any of them makes
        /// text computationally dependent.
        /// </summary>
        static readonly HashSet<String> DependentUnits = new HashSet<String>(StringComparer.OrdinalIgnoreCase) { "em", "ex", "cap", "ch", "ic", "lh", "rem", "rex", "rcap", "rch", "ric", "rlh" };

        /// <summary>
        /// Kept as given, untrimmed.
        /// </summary>
        readonly String _text;
        readonly Component[] _components;

        #endregion

        #region ctor

        CssPropertySyntax(String text, Component[] components)
        {
            _text = text;
            _components = components;
        }

        #endregion

        #region Properties

        public String Text => _text;

        /// <summary>
        /// Only the '*' syntax is built with no components.
        /// </summary>
        public Boolean IsUniversal => _components.Length == 0;

        /// <summary>
        /// Defined only when every alternative shares one multiplier. '&lt;length&gt;# |
        /// &lt;color&gt;#' gives ", " and '&lt;length&gt;+ | &lt;color&gt;+' gives a single space,
        /// while '&lt;length&gt;# | &lt;color&gt;' or a syntax without multipliers gives null.
        /// </summary>
        public String? ListSeparator
        {
            get
            {
                if (_components.Length == 0)
                {
                    return null;
                }

                var multiplier = _components[0].Multiplier;

                for (var i = 1; i < _components.Length; i++)
                {
                    if (_components[i].Multiplier != multiplier)
                    {
                        return null;
                    }
                }

                return multiplier switch
                {
                    '#' => ", ",
                    '+' => " ",
                    _ => null
                };
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns null for empty or whitespace-only text and for any invalid alternative, so one
        /// bad member rejects the whole syntax. The split is plain, so '&lt;length&gt; ||
        /// &lt;color&gt;' leaves an empty member and fails.
        /// </summary>
        public static CssPropertySyntax? Parse(String text)
        {
            var trimmed = TrimWhitespace(text);

            if (trimmed.Length == 0)
            {
                return null;
            }

            if (trimmed == "*")
            {
                return new CssPropertySyntax(text, Array.Empty<Component>());
            }

            var members = trimmed.Split('|');
            var components = new Component[members.Length];

            for (var i = 0; i < members.Length; i++)
            {
                var component = ParseComponent(TrimWhitespace(members[i]));

                if (component == null)
                {
                    return null;
                }

                components[i] = component;
            }

            return new CssPropertySyntax(text, components);
        }

        /// <summary>
        /// The trailing '#' or '+' is stripped first, so '&lt;length&gt;#' becomes multiplier '#',
        /// name 'length' and a list converter of lengths. The length check rules out '&lt;&gt;'.
        /// Anything not in brackets must be exactly one custom identifier.
        /// </summary>
        static Component? ParseComponent(String text)
        {
            if (text.Length == 0)
            {
                return null;
            }

            var multiplier = text[text.Length - 1] switch
            {
                '#' => (Char?)'#',
                '+' => (Char?)'+',
                _ => null
            };
            var details = multiplier != null ? text.Substring(0, text.Length - 1) : text;

            if (details.Length > 2 && details[0] == '<' && details[details.Length - 1] == '>')
            {
                var name = details.Substring(1, details.Length - 2);

                // transform-list already matches one or more functions, so a multiplier on it is
                // rejected.
                if (!DataTypes.TryGetValue(name, out var converter) || (name == "transform-list" && multiplier != null))
                {
                    return null;
                }

                return new Component(Multiply(converter, multiplier), multiplier);
            }

            if (!IsCustomIdent(details))
            {
                return null;
            }

            return new Component(Multiply(new IdentConverter(details), multiplier), multiplier);
        }

        /// <summary>
        /// '#' wraps the converter as a comma-separated list and '+' as one or more repetitions; no
        /// multiplier leaves a single value.
        /// </summary>
        static IValueConverter Multiply(IValueConverter converter, Char? multiplier)
        {
            switch (multiplier)
            {
                case '#':
                    return converter.FromList();
                case '+':
                    return converter.Many(1, UInt16.MaxValue);
            }

            return converter;
        }

        static Boolean IsCustomIdent(String text)
        {
            var source = new StringSource(text);
            var ident = source.ParseCustomIdent();
            // The identifier must consume the whole text, so 'foo bar' fails, and a CSS-wide
            // keyword cannot be a literal alternative.
            return ident != null && ident.Length == text.Length && source.IsDone && !IsCssWideKeyword(ident);
        }

        /// <summary>
        /// True for the six keywords every property accepts, which a registered syntax may not
        /// claim as identifiers.
        /// </summary>
        public static Boolean IsCssWideKeyword(String ident)
        {
            return ident.Isi(CssKeywords.Initial) || ident.Isi(CssKeywords.Inherit) ||
                ident.Isi(CssKeywords.Unset) || ident.Isi(CssKeywords.Revert) ||
                ident.Isi(CssKeywords.RevertLayer) || ident.Isi(CssKeywords.Default);
        }

        /// <summary>
        /// Trims only space, tab, newline, carriage return and form feed.
        /// </summary>
        static String TrimWhitespace(String text)
        {
            return text.Trim(' ', '\t', '\n', '\r', '\f');
        }

        /// <summary>
        /// Each alternative gets a fresh source from the start of the value's text, with
        /// surrounding spaces and comments ignored. The result is the newly parsed value, not the
        /// input, and null if no alternative consumes the full text.
        /// </summary>
        public ICssValue? Match(ICssValue value)
        {
            if (IsUniversal)
            {
                return value;
            }

            var text = value.CssText;

            foreach (var component in _components)
            {
                var source = new StringSource(text);
                source.SkipSpacesAndComments();
                var parsed = component.Converter.Convert(source);
                source.SkipSpacesAndComments();

                if (parsed != null && source.IsDone)
                {
                    return parsed;
                }
            }

            return null;
        }

        /// <summary>
        /// '10px' is independent, while '2em' and 'var(--x)' are not, because a dependent unit or a
        /// reference is found.
        /// </summary>
        public static Boolean IsComputationallyIndependent(String text)
        {
            return !Contains(text, true);
        }

        public static Boolean HasReferences(String text)
        {
            return Contains(text, false);
        }

        /// <summary>
        /// Tokenizes until end of file. Function tokens are always checked for var, env or attr,
        /// but dimension units are checked against DependentUnits only when dependentUnits is set.
        /// </summary>
        static Boolean Contains(String text, Boolean dependentUnits)
        {
            var source = new CssTokenizer(new TextSource(text));

            while (true)
            {
                var token = source.Get();

                switch (token.Type)
                {
                    case CssTokenType.Function:
                        if (IsReference(token.Data))
                        {
                            return true;
                        }

                        break;
                    case CssTokenType.Dimension:
                        if (dependentUnits && DependentUnits.Contains(token.Data.CssUnit(out _)))
                        {
                            return true;
                        }

                        break;
                    case CssTokenType.EndOfFile:
                        return false;
                }
            }
        }

        static Boolean IsReference(String name)
        {
            // A trailing '(' is removed before comparing, so the name matches with or without it.
            var func = name.TrimEnd('(');
            return func.Isi(FunctionNames.Var) || func.Isi(FunctionNames.Env) || func.Isi(FunctionNames.Attr);
        }

        #endregion

        #region Nested types

        /// <summary>
        /// One '|' alternative. Its converter already includes any multiplier, which is also kept
        /// separately for ListSeparator.
        /// </summary>
        sealed class Component
        {
            public Component(IValueConverter converter, Char? multiplier)
            {
                Converter = converter;
                Multiplier = multiplier;
            }

            public IValueConverter Converter { get; }

            public Char? Multiplier { get; }
        }

        /// <summary>
        /// With a null ident it accepts any custom identifier, serving &lt;custom-ident&gt;;
        /// otherwise it accepts only the exact, case-sensitive literal.
        /// </summary>
        sealed class IdentConverter : IValueConverter
        {
            readonly String? _ident;

            public IdentConverter(String? ident)
            {
                _ident = ident;
            }

            public ICssValue? Convert(StringSource source)
            {
                var index = source.Index;
                var ident = source.ParseCustomIdent();

                if (ident != null && !IsCssWideKeyword(ident) && (_ident == null || String.Equals(ident, _ident, StringComparison.Ordinal)))
                {
                    return new CssIdentifierValue(ident);
                }

                // Rewinds on failure so the source is unchanged and another converter can retry
                // from the same position.
                source.BackTo(index);
                return null;
            }
        }

        #endregion
    }
}
