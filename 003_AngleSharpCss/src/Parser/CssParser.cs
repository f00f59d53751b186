namespace AngleSharp.Css.Parser;

using AngleSharp.Css.Dom;
using AngleSharp.Css.Values;
using AngleSharp.Css.Dom.Events;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Svg.Dom;
using AngleSharp.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Parses style sheets into the rules of the CSSOM: style rules with nested rules and `&amp;`,
/// @media, @supports, @layer, @scope, @property, @keyframes and @document. A rule that does not
/// parse is dropped with an error event, and the rest is kept.
/// </summary>
/// <param name="context">The browsing context that gives the selector parser and the
/// declaration info, if any.</param>
public sealed class CssParser(IBrowsingContext? context = null)
{
    private static readonly Regex DocumentFunction = new(@"^\s*(url-prefix|url|domain|regexp)\(\s*(?:""([^""]*)""|'([^']*)'|([^)]*?))\s*\)\s*(,|$)", RegexOptions.IgnoreCase);
    private static readonly Regex ScopePrelude = new(@"^\s*(?:\((.*?)\))?\s*(?:to\s*\((.*)\))?\s*$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
    private String _text = String.Empty;

    /// <summary>
    /// Fires for every rule that is dropped.
    /// </summary>
    public event EventHandler<CssErrorEvent>? Error;

    /// <summary>
    /// Parses the text into a style sheet.
    /// </summary>
    public CssStyleSheet ParseStyleSheet(String content) => ParseStyleSheet(content, null, null);

    internal CssStyleSheet ParseStyleSheet(String content, IElement? owner, String? media)
    {
        var sheet = new CssStyleSheet(context, owner, media);
        sheet.Rules.Items.AddRange(ParseRules(content, sheet, null));
        return sheet;
    }

    /// <summary>
    /// Parses the rules of the text for the sheet and the parent rule.
    /// </summary>
    internal List<CssRule> ParseRules(String text, ICssStyleSheet? owner, CssRule? parent)
    {
        _text = DropComments(text);
        return Items(0, _text.Length, owner, parent, out _);
    }

    /// <summary>
    /// Drops the comments outside of strings as CSS Syntax does: they become spaces of the same
    /// length, so that positions stay where they are.
    /// </summary>
    internal static String DropComments(String text) =>
        Regex.Replace(text, @"(""(?:[^""\\]|\\.)*""?|'(?:[^'\\]|\\.)*'?)|/\*.*?(\*/|$)",
            m => m.Groups[1].Success ? m.Value : Regex.Replace(m.Value, "[^\n]", " "), RegexOptions.Singleline);

    /// <summary>
    /// Parses a keyframe such as "50% { opacity: 0.5 }" for appendRule.
    /// </summary>
    internal CssRule? ParseKeyframe(String text, CssKeyframesRule parent) =>
        ParseRules(text, parent.Owner, parent) is [var keyframe] ? keyframe : null;

    /// <summary>
    /// Parses the selector of a style rule, relative to the style rule it is nested in.
    /// </summary>
    internal ISelector? ParseSelector(String text, CssStyleRule? parent) =>
        parent is null && context?.GetService<ICssSelectorParser>() is { } parser
            ? parser.ParseSelector(text)
            : (context?.GetService<ICssSelectorParser>() as CssSelectorParser ?? new CssSelectorParser()).ParseSelector(text, parent is null ? null : new NestedDeclarationsSelector(parent));

    /// <summary>
    /// Parses a keyframe selector: from, to and percentages, separated by commas.
    /// </summary>
    internal static IKeyframeSelector? ParseKeyframeSelector(String text)
    {
        var stops = new List<Double>();

        foreach (var part in text.Split(',').Select(m => m.Trim().ToLowerInvariant()))
        {
            var value = part == "from" ? 0 : part == "to" ? 100 : part.EndsWith('%') ? part[..^1].ToDouble(Double.NaN) : Double.NaN;

            if (!(value >= 0 && value <= 100))
            {
                return null;
            }

            stops.Add(value / 100);
        }

        return new KeyframeSelector(stops);
    }

    /// <summary>
    /// Parses the rules and the declarations between start and end. Declarations are given
    /// back as text; rules that do not parse are dropped.
    /// </summary>
    private List<CssRule> Items(Int32 start, Int32 end, ICssStyleSheet? owner, CssRule? parent, out String declarations)
    {
        var rules = new List<CssRule>();
        var text = new StringBuilder();

        for (var i = start; i < end;)
        {
            while (i < end && _text[i].IsSpaceCharacter())
            {
                i++;
            }

            if (i == end)
            {
                break;
            }

            var at = i;
            var stop = Find(i, end);
            var prelude = _text[i..stop].Trim();
            CssRule? rule;

            if (stop < end && _text[stop] == '{' && !prelude.StartsWith("--"))
            {
                var close = Close(stop, end);
                rule = CreateRule(prelude, stop + 1, close, owner, parent);
                i = close + 1;
            }
            else if (prelude.StartsWith('@'))
            {
                rule = CreateStatement(prelude);
                i = stop + 1;
            }
            else
            {
                // A custom property's value may hold a block.
                if (stop < end && _text[stop] == '{')
                {
                    stop = Find(Close(stop, end) + 1, end);
                }

                text.Append(_text[i..Math.Min(stop, end)]).Append(';');
                i = stop + 1;
                continue;
            }

            if (rule is null)
            {
                var before = _text[..at];
                Error?.Invoke(this, new CssErrorEvent(CssParseError.InvalidRule, new TextPosition(before.Count(m => m == '\n') + 1, at - before.LastIndexOf('\n'), at)));
            }
            else
            {
                rule.Parent = parent;
                rule.Owner = owner;
                rules.Add(rule);
            }
        }

        declarations = text.ToString();
        return rules;
    }

    private CssRule? CreateRule(String prelude, Int32 start, Int32 end, ICssStyleSheet? owner, CssRule? parent)
    {
        var name = prelude.StartsWith('@') ? new String(prelude.Skip(1).TakeWhile(m => m.IsName()).ToArray()).ToLowerInvariant() : null;
        var rest = name is null ? prelude : prelude[(name.Length + 1)..].Trim();
        var styleParent = Ancestors(parent).OfType<CssStyleRule>().FirstOrDefault();

        if (parent is CssKeyframesRule)
        {
            return name is null && ParseKeyframeSelector(prelude) is { } key ? WithStyle(new CssKeyframeRule(key), start, end) : null;
        }

        CssRule? rule = name switch
        {
            null => ParseSelector(prelude, styleParent) is { } selector ? Style(prelude, selector) : null,
            "media" => new CssMediaRule(MediaList(rest)),
            "supports" => SupportsCondition.IsValid(rest) ? new CssSupportsRule(rest) : null,
            "layer" => rest.Contains(',') ? null : new CssLayerRule(rest, false),
            "scope" => CreateScope(rest, styleParent),
            "property" => CssPropertyRegistration.IsCustomPropertyName(rest) ? new CssPropertyRule(rest, _text[start..end]) : null,
            "keyframes" or "-webkit-keyframes" when rest.Length > 0 => new CssKeyframesRule(rest),
            "document" or "-moz-document" => CreateDocument(rest),
            _ => null,
        };

        if (rule is CssStyleRule style)
        {
            rule = WithStyle(style, start, end);
        }
        else if (rule is CssGroupingRule group)
        {
            group.Owner = owner;
            group.Parent = parent;
            group.Rules.Items.AddRange(Items(start, end, owner, group, out var declarations));

            // Declarations in a grouping rule nested in a style rule apply as if in the style
            // rule: they form a rule of their own whose selector is the style rule's.
            if (declarations.Length > 0 && styleParent is not null)
            {
                var nested = Style("&", new NestedDeclarationsSelector(styleParent));
                nested.Style = new CssStyleDeclaration(context, nested) { CssText = declarations };
                nested.Parent = group;
                nested.Owner = owner;
                group.Rules.Items.Insert(0, nested);
            }
        }
        else if (rule is CssKeyframesRule keyframes)
        {
            keyframes.Owner = owner;
            keyframes.Rules.Items.AddRange(Items(start, end, owner, keyframes, out _));
        }

        return rule;

        CssRule WithStyle(CssRule target, Int32 from, Int32 to)
        {
            target.Owner = owner;
            target.Parent = parent;
            var nested = Items(from, to, owner, target, out var declarations);
            var style = new CssStyleDeclaration(context, target) { CssText = declarations };

            if (target is CssStyleRule styleRule)
            {
                styleRule.Style = style;
                styleRule.Rules.Items.AddRange(nested);
            }
            else
            {
                ((CssKeyframeRule)target).Style = style;
            }

            return target;
        }
    }

    private static CssStyleRule Style(String text, ISelector selector)
    {
        var rule = new CssStyleRule();
        rule.SetSelector(text, selector);
        return rule;
    }

    private static CssRule? CreateStatement(String prelude)
    {
        var match = Regex.Match(prelude, @"^@layer\s+([-\w]+(?:\.[-\w]+)*(?:\s*,\s*[-\w]+(?:\.[-\w]+)*)*)\s*$", RegexOptions.IgnoreCase);
        return match.Success ? new CssLayerRule(Regex.Replace(match.Groups[1].Value, @"\s*,\s*", ", "), true) : null;
    }

    private CssScopeRule? CreateScope(String prelude, CssStyleRule? parent)
    {
        var match = ScopePrelude.Match(prelude);
        var start = match.Groups[1].Success ? ParseSelector(match.Groups[1].Value, parent) : null;
        var end = match.Groups[2].Success ? ParseSelector(match.Groups[2].Value, null) : null;
        return !match.Success || match.Groups[1].Success && start is null || match.Groups[2].Success && end is null
            ? null
            : new CssScopeRule(prelude, start, end);
    }

    private static CssDocumentRule? CreateDocument(String prelude)
    {
        var functions = new DocumentFunctions();

        for (var rest = prelude; rest.Length > 0;)
        {
            var match = DocumentFunction.Match(rest);

            if (!match.Success)
            {
                return null;
            }

            var data = match.Groups[4].Success ? match.Groups[4].Value : Regex.Replace(match.Groups[2].Success ? match.Groups[2].Value : match.Groups[3].Value, @"\\(.)", "$1");

            try
            {
                functions.Add(match.Groups[1].Value.ToLowerInvariant() switch
                {
                    FunctionNames.Url => new UrlFunction(data),
                    FunctionNames.UrlPrefix => new UrlPrefixFunction(data),
                    FunctionNames.Domain => new DomainFunction(data),
                    _ => new RegexpFunction(data),
                });
            }
            catch (ArgumentException)
            {
                return null;
            }

            rest = rest[match.Length..];
        }

        return functions.Length > 0 ? new CssDocumentRule(functions) : null;
    }

    private MediaList MediaList(String text)
    {
        var media = new MediaList(context);
        media.SetMediaText(text, false);
        return media;
    }

    private static IEnumerable<ICssRule> Ancestors(ICssRule? rule)
    {
        for (; rule is not null; rule = rule.Parent)
        {
            yield return rule;
        }
    }

    /// <summary>
    /// Finds the first '{' or ';' outside of strings and brackets, or the end.
    /// </summary>
    private Int32 Find(Int32 i, Int32 end)
    {
        for (var depth = 0; i < end; i++)
        {
            var c = _text[i];

            if (c is '"' or '\'')
            {
                i = SkipString(i, end);
            }
            else if (c is '(' or '[')
            {
                depth++;
            }
            else if (c is ')' or ']')
            {
                depth--;
            }
            else if (c is '{' or ';' && depth <= 0)
            {
                return i;
            }
        }

        return end;
    }

    /// <summary>
    /// Finds the '}' that closes the '{' at the index, or the end.
    /// </summary>
    private Int32 Close(Int32 open, Int32 end)
    {
        var depth = 0;

        for (var i = open; i < end; i++)
        {
            var c = _text[i];

            if (c is '"' or '\'')
            {
                i = SkipString(i, end);
            }
            else if (c == '{')
            {
                depth++;
            }
            else if (c == '}' && --depth == 0)
            {
                return i;
            }
        }

        return end;
    }

    private Int32 SkipString(Int32 i, Int32 end)
    {
        var quote = _text[i];

        while (++i < end && _text[i] != quote && _text[i] != '\n')
        {
            i += _text[i] == '\\' ? 1 : 0;
        }

        return i;
    }
}

/// <summary>
/// Gives the sheets of HTML and SVG style elements, parsed again when their text or media
/// changed; a context takes it as a service. Link elements have none, since nothing is loaded.
/// </summary>
public sealed class CssStyleSheetProvider : IStyleSheetProvider
{
    private readonly ConditionalWeakTable<IElement, Tuple<String, String?, CssStyleSheet>> _sheets = new();

    /// <inheritdoc />
    public IStyleSheet? GetSheet(IElement owner)
    {
        var (type, media) = owner switch
        {
            IHtmlStyleElement html => (html.Type, html.Media),
            ISvgStyleElement svg => (svg.Type, svg.Media),
            _ => (null, null),
        };

        if (owner is not (IHtmlStyleElement or ISvgStyleElement) || !(String.IsNullOrEmpty(type) || type.Isi("text/css")))
        {
            return null;
        }

        var text = owner.TextContent ?? String.Empty;

        if (!_sheets.TryGetValue(owner, out var entry) || entry.Item1 != text || entry.Item2 != media)
        {
            entry = Tuple.Create(text, media, new CssParser(owner.Owner?.Context).ParseStyleSheet(text, owner, media));
            _sheets.AddOrUpdate(owner, entry);
        }

        return entry.Item3;
    }
}
