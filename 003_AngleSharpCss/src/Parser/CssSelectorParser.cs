namespace AngleSharp.Css.Parser;

using AngleSharp.Css.Dom;
using AngleSharp.Css.Parser.Tokens;
using AngleSharp.Text;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

/// <summary>
/// Parses selector lists (type, universal, id, class and attribute selectors, pseudo-classes
/// and pseudo-elements, combinators, :is/:where/:not/:has, the an+b pseudo-classes and the
/// nesting selector "&amp;") into the selectors of the core and of this part.
/// </summary>
public sealed class CssSelectorParser : ICssSelectorParser
{
    /// <inheritdoc />
    public ISelector? ParseSelector(String selectorText) => ParseSelector(selectorText, null);

    /// <summary>
    /// Parses the selector of a rule nested in a style rule: "&amp;" stands for the parent's
    /// selector, and a selector without it is relative to the parent ("&amp; " is put in
    /// front, or "&amp;" before a leading combinator). Without a parent "&amp;" is :scope.
    /// </summary>
    /// <param name="selectorText">The selector text.</param>
    /// <param name="parent">The selector of the parent style rule (a NestedDeclarationsSelector of
    /// the parent rule follows later changes of its selector), or null.</param>
    /// <returns>The selector, or null if the text is no valid selector.</returns>
    public ISelector? ParseSelector(String selectorText, ISelector? parent)
    {
        try
        {
            return new Reader(selectorText, parent).Parse();
        }
        catch (FormatException)
        {
            return null;
        }
    }

    /// <summary>
    /// Reads the tokens of one selector text; an invalid selector throws FormatException.
    /// </summary>
    private sealed class Reader
    {
        private readonly List<CssToken> _tokens = new();
        private readonly ISelector? _parent;
        private Int32 _index;
        private Int32 _nestings;

        public Reader(String text, ISelector? parent)
        {
            var tokenizer = new CssTokenizer(new TextSource(text));

            for (var token = tokenizer.Get(); token.Type != CssTokenType.EndOfFile; token = tokenizer.Get())
            {
                _tokens.Add(token);
            }

            _parent = parent;
        }

        private CssToken? Current => _index < _tokens.Count ? _tokens[_index] : null;

        public ISelector Parse()
        {
            var selector = List(_parent is null ? null : new ReferencedNestedSelector(_parent));
            return Current is null ? selector : throw new FormatException();
        }

        /// <summary>
        /// Reads complex selectors separated by commas. With an anchor they are relative to it.
        /// </summary>
        private ISelector List(ISelector? anchor)
        {
            var selectors = new List<ISelector> { Complex(anchor) };

            while (Take(CssTokenType.Comma))
            {
                selectors.Add(Complex(anchor));
            }

            if (selectors.Count == 1)
            {
                return selectors[0];
            }

            var list = new ListSelector();
            selectors.ForEach(list.Add);
            return list;
        }

        /// <summary>
        /// Reads compound selectors joined by combinators. A relative selector gets its anchor in
        /// front: with its leading combinator, else with a descendant combinator; a nested one
        /// only when it names no "&amp;".
        /// </summary>
        private ISelector Complex(ISelector? anchor)
        {
            var nestings = _nestings;
            var compounds = new List<ISelector>();
            var symbols = new List<String>();
            SkipWhitespace();

            if (Combinator() is { } leading)
            {
                compounds.Add(anchor ?? throw new FormatException());
                symbols.Add(leading);
            }

            while (true)
            {
                compounds.Add(Compound());
                var space = SkipWhitespace();
                var symbol = Combinator() ??
                    (space && Current is { Type: not (CssTokenType.Comma or CssTokenType.RoundBracketClose) } ? CombinatorSymbols.Descendant : null);

                if (symbol is null)
                {
                    break;
                }

                symbols.Add(symbol);
            }

            if (anchor is not null && compounds[0] != anchor && (anchor is RelativeAnchorSelector || _nestings == nestings))
            {
                compounds.Insert(0, anchor);
                symbols.Insert(0, CombinatorSymbols.Descendant);
            }

            return compounds.Count == 1 ? compounds[0] : new ComplexSelector(compounds, symbols);
        }

        private String? Combinator()
        {
            if (Current is { Type: CssTokenType.Delim, Data: CombinatorSymbols.Child or CombinatorSymbols.Adjacent or CombinatorSymbols.Sibling } token)
            {
                _index++;
                SkipWhitespace();
                return token.Data;
            }

            return null;
        }

        /// <summary>
        /// Reads the simple selectors of a compound; a type or the universal selector comes first.
        /// Those in front of a pseudo-element test its host.
        /// </summary>
        private ISelector Compound()
        {
            var parts = new List<ISelector>();

            while (Current is { } token && Simple(token, parts.Count == 0) is { } part)
            {
                parts.Add(part);
            }

            for (var i = parts.FindIndex(m => m is PseudoElementSelector) - 1; i >= 0; i--)
            {
                parts[i] = new HostSelector(parts[i]);
            }

            if (parts.Count == 1)
            {
                return parts[0];
            }

            var compound = new CompoundSelector();
            parts.ForEach(compound.Add);
            return parts.Count > 0 ? compound : throw new FormatException();
        }

        /// <summary>
        /// Reads a simple selector, or gives null where the compound ends.
        /// </summary>
        private ISelector? Simple(CssToken token, Boolean first)
        {
            if (!(token.Type is CssTokenType.Hash or CssTokenType.SquareBracketOpen or CssTokenType.Colon ||
                token.Type == CssTokenType.Delim && (token.Data is "." or "&" || first && token.Data == "*") ||
                token.Type == CssTokenType.Ident && first))
            {
                return null;
            }

            _index++;
            return token.Type switch
            {
                CssTokenType.Ident => new TypeSelector(token.Data),
                CssTokenType.Hash => new IdSelector(token.Data),
                CssTokenType.SquareBracketOpen => Attribute(),
                CssTokenType.Colon => Pseudo(),
                _ => token.Data switch
                {
                    "*" => new TypeSelector(token.Data),
                    "." => new ClassSelector(Expect(CssTokenType.Ident).Data),
                    _ => Nesting(),
                },
            };
        }

        /// <summary>
        /// "&amp;" stands for the parent's selector, or for :scope in a rule that is not nested.
        /// </summary>
        private ISelector Nesting()
        {
            _nestings++;
            return new ReferencedNestedSelector(_parent ?? CssPseudoClassSelectorFactory.Create("scope")!);
        }

        /// <summary>
        /// Reads [name], [name op value] and [name op value i|s] after the "[".
        /// </summary>
        private ISelector Attribute()
        {
            SkipWhitespace();
            var name = Expect(CssTokenType.Ident).Data;
            SkipWhitespace();

            if (Take(CssTokenType.SquareBracketClose))
            {
                return new AttrAvailableSelector(name, String.Empty);
            }

            var op = Expect(CssTokenType.Delim).Data;

            if (op != "=")
            {
                op = op is "~" or "|" or "^" or "$" or "*" && Expect(CssTokenType.Delim).Data == "=" ? op + "=" : throw new FormatException();
            }

            SkipWhitespace();
            var value = Current is { Type: CssTokenType.Ident or CssTokenType.String } token ? token.Data : throw new FormatException();
            _index++;
            SkipWhitespace();
            var flag = Current is { Type: CssTokenType.Ident } ? Expect(CssTokenType.Ident).Data.ToLowerInvariant() : "s";
            SkipWhitespace();

            if (flag is not ("i" or "s"))
            {
                throw new FormatException();
            }

            Expect(CssTokenType.SquareBracketClose);
            return new AttrMatchSelector(name, op, value, flag == "i");
        }

        /// <summary>
        /// Reads a pseudo-class or pseudo-element after the first ":". The legacy pseudo-elements
        /// (:before, :after, :first-line, :first-letter) may have one colon.
        /// </summary>
        private ISelector Pseudo()
        {
            var element = Take(CssTokenType.Colon);
            var token = Current ?? throw new FormatException();
            _index++;

            if (token.Type == CssTokenType.Ident)
            {
                return element || PseudoElementSubjectVisitor.IsLegacyPseudoElement(token.Data) ?
                    new PseudoElementSelector(token.Data.ToLowerInvariant()) :
                    CssPseudoClassSelectorFactory.Create(token.Data) ?? throw new FormatException();
            }

            var name = token.Type == CssTokenType.Function && !element ? token.Data.ToLowerInvariant() : throw new FormatException();
            var selector = name switch
            {
                PseudoClassNames.Is or PseudoClassNames.Where or PseudoClassNames.Matches or "not" => new MatchingPseudoClassSelector(name, List(null)),
                "has" => new MatchingPseudoClassSelector(name, List(new RelativeAnchorSelector())),
                "nth-child" or "nth-last-child" or "nth-of-type" or "nth-last-of-type" => Nth(name),
                _ => throw new FormatException(),
            };
            Expect(CssTokenType.RoundBracketClose);
            return selector;
        }

        /// <summary>
        /// Reads an+b (odd, even, 3, -n+2, 2n-1, …) and, for the child ones, "of" and a list.
        /// </summary>
        private ISelector Nth(String name)
        {
            var text = new StringBuilder();

            while (Current is { Type: not CssTokenType.RoundBracketClose } token &&
                !(token.Type == CssTokenType.Ident && token.Data.Equals("of", StringComparison.OrdinalIgnoreCase) && text.Length > 0))
            {
                text.Append(token.Type == CssTokenType.Whitespace ? String.Empty : token.Data.ToLowerInvariant());
                _index++;
            }

            var anb = text.ToString();
            var n = anb.IndexOf('n');
            var a = n < 0 ? "0" : anb[..n] switch { "" or "+" => "1", "-" => "-1", var step => step };
            var b = n < 0 ? anb : anb[(n + 1)..];

            if (anb is "odd" or "even")
            {
                (a, b) = ("2", anb == "odd" ? "1" : "0");
            }
            else if (!Int32.TryParse(a, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out _) ||
                !(b.Length == 0 || (n < 0 || b[0] is '+' or '-') && Int32.TryParse(b, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out _)))
            {
                throw new FormatException();
            }

            var of = Current is { Type: CssTokenType.Ident } && name.EndsWith("child") && Take(CssTokenType.Ident) ? List(null) : null;
            return new ChildSelector(name, Int32.Parse(a, CultureInfo.InvariantCulture), b.Length == 0 ? 0 : Int32.Parse(b, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture), of);
        }

        private CssToken Expect(CssTokenType type) =>
            Current is { } token && token.Type == type && _index++ >= 0 ? token : throw new FormatException();

        private Boolean Take(CssTokenType type)
        {
            var taken = Current?.Type == type;
            _index += taken ? 1 : 0;
            return taken;
        }

        /// <summary>
        /// Skips whitespace; a comment between spaces leaves two whitespace tokens.
        /// </summary>
        private Boolean SkipWhitespace()
        {
            var skipped = false;

            while (Take(CssTokenType.Whitespace))
            {
                skipped = true;
            }

            return skipped;
        }
    }
}
