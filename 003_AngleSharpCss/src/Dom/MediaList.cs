namespace AngleSharp.Css.Dom;

using AngleSharp.Css.Parser;
using AngleSharp.Css.TypedOm;
using AngleSharp.Dom;
using AngleSharp.Text;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// How style objects are written; the default writes them as the CSSOM serializes them.
/// </summary>
public interface IStyleFormatter
{
}

/// <summary>
/// A part of a style sheet that can be written as CSS.
/// </summary>
public interface IStyleFormattable
{
    /// <summary>Writes the CSS text of the object.</summary>
    void ToCss(TextWriter writer, IStyleFormatter formatter);
}

/// <summary>
/// Serializes style objects with the default formatter.
/// </summary>
public static class StyleFormattableExtensions
{
    private sealed class DefaultFormatter : IStyleFormatter
    {
    }

    private static readonly IStyleFormatter Default = new DefaultFormatter();

    /// <summary>Gets the CSS text of the object.</summary>
    public static String ToCss(this IStyleFormattable style)
    {
        var writer = new StringWriter();
        style.ToCss(writer, Default);
        return writer.ToString();
    }
}

/// <summary>A feature of a media query, such as (min-width: 600px).</summary>
public interface IMediaFeature : IStyleFormattable
{
    /// <summary>Gets the name without its min- or max- prefix.</summary>
    String Name { get; }
    /// <summary>Gets whether the feature is a min- feature.</summary>
    Boolean IsMinimum { get; }
    /// <summary>Gets whether the feature is a max- feature.</summary>
    Boolean IsMaximum { get; }
    /// <summary>Gets the value text, empty if there is none.</summary>
    String Value { get; }
    /// <summary>Gets whether the feature has a value.</summary>
    Boolean HasValue { get; }
}

/// <summary>A function of @document, which matches document addresses.</summary>
public interface IDocumentFunction : IStyleFormattable
{
    /// <summary>Gets the name, such as url-prefix.</summary>
    String Name { get; }
    /// <summary>Gets the argument.</summary>
    String Data { get; }
    /// <summary>Tests the address.</summary>
    Boolean Matches(Url url);
}

/// <summary>The functions of a @document rule.</summary>
public interface IDocumentFunctions : IEnumerable<IDocumentFunction>, IStyleFormattable
{
    /// <summary>Gets the function at the index.</summary>
    IDocumentFunction this[Int32 index] { get; }
    /// <summary>Gets the number of functions.</summary>
    Int32 Length { get; }
}

/// <summary>The stops of a keyframe, as fractions.</summary>
public interface IKeyframeSelector : IStyleFormattable
{
    /// <summary>Gets the stops, from 0 to 1.</summary>
    IEnumerable<Double> Stops { get; }
    /// <summary>Gets the serialized stops, such as "0%, 50%".</summary>
    String Text { get; }
}

/// <summary>
/// One media query: [not|only] a media type and features joined by "and", or without a type
/// features joined by "or".
/// </summary>
public sealed class CssMedium : IStyleFormattable
{
    /// <summary>Gets the media type, empty if there is none.</summary>
    public String Type { get; private set; } = String.Empty;

    /// <summary>Gets whether the query is negated (not).</summary>
    public Boolean IsInverse { get; private set; }

    /// <summary>Gets whether the query is hidden from old agents (only).</summary>
    public Boolean IsExclusive { get; private set; }

    /// <summary>Gets the features.</summary>
    public List<IMediaFeature> Features { get; } = [];

    /// <summary>Gets whether the features are joined by "or", so that one of them is enough.</summary>
    public Boolean IsDisjunction { get; private set; }

    /// <summary>
    /// Parses a media query, or gives null if it is invalid.
    /// </summary>
    public static CssMedium? Parse(String text)
    {
        var items = MediaParsing.Split(text);
        var medium = new CssMedium();
        var i = 0;

        if (items.Count > 0 && items[0] is "not" or "only")
        {
            medium.IsInverse = items[0] == "not";
            medium.IsExclusive = items[i++] == "only";
        }

        if (i < items.Count && !items[i].StartsWith('('))
        {
            medium.Type = items[i++];
        }
        else if (i < items.Count)
        {
            medium.IsDisjunction = i + 1 < items.Count && items[i + 1] == "or";
            items.Insert(i, medium.IsDisjunction ? "or" : "and");
        }

        for (; i + 1 < items.Count && items[i] == (medium.IsDisjunction ? "or" : "and") && CreateFeature(items[i + 1]) is { } feature; i += 2)
        {
            medium.Features.Add(feature);
        }

        return i == items.Count && items.Count > 0 && (medium.Type.Length > 0 || medium.Features.Count > 0) ? medium : null;
    }

    /// <summary>
    /// Tests the query against the device.
    /// </summary>
    public Boolean Validate(IRenderDevice device)
    {
        var result = Type is "" or "all" or "screen" &&
            (IsDisjunction ? Features.Any(m => MediaParsing.Evaluate(m, device)) : Features.All(m => MediaParsing.Evaluate(m, device)));
        return result != IsInverse;
    }

    /// <inheritdoc />
    public void ToCss(TextWriter writer, IStyleFormatter formatter)
    {
        var parts = new List<String>();

        if (Type.Length > 0)
        {
            parts.Add((IsInverse ? "not " : IsExclusive ? "only " : String.Empty) + Type);
        }
        else if (IsInverse)
        {
            writer.Write("not ");
        }

        parts.AddRange(Features.Select(m => m.ToCss()));
        writer.Write(String.Join(IsDisjunction ? " or " : " and ", parts));
    }

    private static IMediaFeature? CreateFeature(String group)
    {
        if (!group.StartsWith('(') || !group.EndsWith(')'))
        {
            return null;
        }

        var inner = group[1..^1].Trim();
        var match = Regex.Match(inner, @"^([-\w]+)\s*(?::\s*(.+)|([<>]=?|=)\s*(.+))?$", RegexOptions.Singleline);
        // A range with the value first, such as (500px < width), turns its operator round; one
        // with a value on each side, (400px < width <= 800px), holds both of its features.
        var range = Regex.Match(inner, @"^([^<>=:]*\d[^<>=:]*?)\s*([<>]=?|=)\s*([a-z][-a-z]*)\s*(?:([<>]=?)\s*(.+))?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        if (range.Success)
        {
            var name = range.Groups[3].Value.ToLowerInvariant();
            var op = range.Groups[2].Value;
            var first = CreateFeature(name, (op[0] switch { '<' => ">", '>' => "<", _ => "=" }) + op[1..], range.Groups[1].Value);
            return range.Groups[4].Success ? new MediaCondition(new CssMedium { Features = { first, CreateFeature(name, range.Groups[4].Value, range.Groups[5].Value) } }) : first;
        }
        else if (match.Success)
        {
            return CreateFeature(match.Groups[1].Value.ToLowerInvariant(), match.Groups[3].Value, match.Groups[2].Success ? match.Groups[2].Value : match.Groups[4].Value);
        }

        return Parse(inner) is { } nested ? new MediaCondition(nested) : null;
    }

    private static MediaFeature CreateFeature(String name, String op, String value)
    {
        var min = name.StartsWith("min-") || op.StartsWith('>');
        var max = name.StartsWith("max-") || op.StartsWith('<');
        return new MediaFeature(min || max ? Regex.Replace(name, "^m(in|ax)-", String.Empty) : name, min, max, value.Trim(), op is "<" or ">");
    }
}

/// <summary>
/// A media feature with an optional value; a strict one (&lt; or &gt;) excludes the value.
/// </summary>
internal sealed class MediaFeature(String name, Boolean min, Boolean max, String value, Boolean strict = false) : IMediaFeature
{
    public String Name => name;
    public Boolean IsMinimum => min;
    public Boolean IsMaximum => max;
    public Boolean IsStrict => strict;
    public String Value => value;
    public Boolean HasValue => value.Length > 0;

    public void ToCss(TextWriter writer, IStyleFormatter formatter) => writer.Write(strict ? $"({name} {(min ? '>' : '<')} {value})" :
        $"({(min ? "min-" : max ? "max-" : String.Empty)}{name}{(HasValue ? ": " + value : String.Empty)})");
}

/// <summary>
/// The media queries of a sheet, a rule or an element.
/// </summary>
/// <param name="context">The browsing context, if any.</param>
public sealed class MediaList(IBrowsingContext? context) : IMediaList
{
    private readonly List<CssMedium?> _media = [];

    /// <summary>Gets the browsing context, if any.</summary>
    public IBrowsingContext? Context => context;

    /// <summary>Gets the media queries; an invalid one is null and matches nothing.</summary>
    public IReadOnlyList<CssMedium?> Media => _media;

    /// <inheritdoc />
    public String MediaText
    {
        get => String.Join(", ", _media.Select(m => m?.ToCss() ?? "not all"));
        set => SetMediaText(value, false);
    }

    /// <inheritdoc />
    public Int32 Length => _media.Count;

    /// <inheritdoc />
    public String? this[Int32 index] => index >= 0 && index < _media.Count ? _media[index]?.ToCss() ?? "not all" : null;

    /// <summary>
    /// Replaces the queries by those of the text; an invalid query becomes "not all".
    /// </summary>
    /// <exception cref="DomException">SyntaxError for an invalid query if throwOnError is set.</exception>
    public void SetMediaText(String value, Boolean throwOnError)
    {
        var media = MediaParsing.SplitList(value).Select(CssMedium.Parse).ToList();

        if (throwOnError && media.Contains(null))
        {
            throw new DomException(DomError.Syntax);
        }

        _media.Clear();
        _media.AddRange(media);
    }

    /// <inheritdoc />
    public void Add(String medium)
    {
        if (!_media.Any(m => m?.ToCss() == medium))
        {
            _media.Add(CssMedium.Parse(medium));
        }
    }

    /// <inheritdoc />
    public void Remove(String medium)
    {
        if (_media.RemoveAll(m => (m?.ToCss() ?? "not all") == CssMedium.Parse(medium)?.ToCss()) == 0)
        {
            throw new DomException(DomError.NotFound);
        }
    }
}

/// <summary>
/// Evaluates media lists.
/// </summary>
public static class MediaListExtensions
{
    /// <summary>
    /// Tests the media list against the device; an empty list matches.
    /// </summary>
    public static Boolean Validate(this IMediaList list, IRenderDevice device) =>
        list.Length == 0 || (list as MediaList ?? Copy(list)).Media.Any(m => m?.Validate(device) == true);

    private static MediaList Copy(IMediaList list)
    {
        var copy = new MediaList(null);
        copy.SetMediaText(list.MediaText, false);
        return copy;
    }
}

/// <summary>
/// Evaluates condition rules.
/// </summary>
public static class CssRuleExtensions
{
    /// <summary>
    /// Tests the condition of the rule: the media of @media against the device, the condition
    /// of @supports against the declaration model, and the functions of @document against the
    /// address of the sheet's document.
    /// </summary>
    public static Boolean IsValid(this ICssConditionRule rule, IRenderDevice device) => rule switch
    {
        ICssMediaRule media => media.Media.Validate(device),
        CssDocumentRule document => (rule.Owner?.OwnerNode?.Owner ?? rule.Owner?.Context?.Active) is { } owner && document.Matches(new Url(owner.Url)),
        _ => SupportsCondition.Evaluate(rule.ConditionText, rule.Owner?.Context),
    };
}

/// <summary>
/// Parses and evaluates @supports conditions: declarations in parentheses, selector(), not,
/// and, or.
/// </summary>
internal static class SupportsCondition
{
    public static Boolean IsValid(String text) => Test(text, null, false) is not null;

    public static Boolean Evaluate(String text, IBrowsingContext? context) => Test(text, context, true) == true;

    private static Boolean? Test(String text, IBrowsingContext? context, Boolean evaluate)
    {
        var items = MediaParsing.Split(text);

        if (items is ["not", var negated])
        {
            return !Group(negated, context, evaluate);
        }

        var ops = Enumerable.Range(0, items.Count / 2).Select(i => items[2 * i + 1]).Distinct().ToList();

        if (items.Count % 2 == 0 || ops.Count > 1 || ops.Count == 1 && ops[0] is not ("and" or "or"))
        {
            return null;
        }

        var results = items.Where((_, i) => i % 2 == 0).Select(m => Group(m, context, evaluate)).ToList();
        return results.Contains(null) ? null : items.Count > 1 && items[1] == "or" ? results.Contains(true) : !results.Contains(false);
    }

    private static Boolean? Group(String group, IBrowsingContext? context, Boolean evaluate)
    {
        if (group.StartsWith("selector(", StringComparison.OrdinalIgnoreCase) && group.EndsWith(')'))
        {
            return !evaluate || new CssParser(context).ParseSelector(group[9..^1], null) is not null;
        }

        if (!group.StartsWith('(') || !group.EndsWith(')'))
        {
            return null;
        }

        var inner = group[1..^1];

        if (Regex.IsMatch(inner, @"^\s*[-\w]+\s*:"))
        {
            // Read as a block, a declaration with !important is supported as one without.
            var declaration = new CssStyleDeclaration(context) { CssText = inner };
            return declaration.Length == 1;
        }

        // Anything else in parentheses is a condition, or else unknown and false.
        return Test(inner, context, evaluate) ?? false;
    }
}

/// <summary>
/// Splits condition texts and evaluates media features against the device.
/// </summary>
internal static class MediaParsing
{
    /// <summary>
    /// Splits the text into words and groups in parentheses (with a function name before them).
    /// </summary>
    public static List<String> Split(String text)
    {
        var items = new List<String>();

        for (var i = 0; i < text.Length;)
        {
            if (text[i].IsSpaceCharacter())
            {
                i++;
                continue;
            }

            var start = i;

            while (i < text.Length && !text[i].IsSpaceCharacter() && text[i] != '(')
            {
                i++;
            }

            for (var depth = 0; i < text.Length && (depth > 0 || text[i] == '('); i++)
            {
                depth += text[i] == '(' ? 1 : text[i] == ')' ? -1 : 0;

                if (depth == 0)
                {
                    i++;
                    break;
                }
            }

            var item = text[start..i];
            items.Add(item.StartsWith('(') ? item : item.ToLowerInvariant());
        }

        return items;
    }

    /// <summary>
    /// Splits a media list at the commas outside of parentheses.
    /// </summary>
    public static IEnumerable<String> SplitList(String text)
    {
        var depth = 0;
        var start = 0;

        for (var i = 0; i <= text.Length; i++)
        {
            if (i == text.Length || text[i] == ',' && depth == 0)
            {
                var part = text[start..i].Trim();
                start = i + 1;

                if (part.Length > 0 || i < text.Length)
                {
                    yield return part;
                }
            }
            else
            {
                depth += text[i] == '(' ? 1 : text[i] == ')' ? -1 : 0;
            }
        }
    }

    /// <summary>
    /// Evaluates a feature or a nested condition against the device; unknown features fail.
    /// </summary>
    public static Boolean Evaluate(IMediaFeature feature, IRenderDevice device)
    {
        if (feature is MediaCondition condition)
        {
            return condition.Medium.Validate(device);
        }

        Double? actual = feature.Name switch
        {
            "width" or "device-width" => device.ViewPortWidth,
            "height" or "device-height" => device.ViewPortHeight,
            "resolution" => device.Resolution,
            "aspect-ratio" => (Double)device.ViewPortWidth / device.ViewPortHeight,
            "color" => 8,
            "orientation" => feature.Value.Isi(device.ViewPortHeight >= device.ViewPortWidth ? "portrait" : "landscape") ? 1 : 0,
            _ => null,
        };

        if (actual is not { } value || feature.Name == "orientation")
        {
            return actual == 1;
        }

        if (!feature.HasValue)
        {
            return value != 0;
        }

        var expected = ToNumber(feature.Name, feature.Value, device);
        var strict = feature is MediaFeature { IsStrict: true };
        return feature.IsMinimum ? value > expected || !strict && value == expected : feature.IsMaximum ? value < expected || !strict && value == expected : value == expected;
    }

    private static Double ToNumber(String name, String text, IRenderDevice device)
    {
        if (name == "aspect-ratio")
        {
            var parts = text.Split('/');
            return parts.Length == 2 ? parts[0].Trim().ToDouble(Double.NaN) / parts[1].Trim().ToDouble(Double.NaN) : text.ToDouble(Double.NaN);
        }

        var unit = text.Trim().CssUnit(out var number).ToLowerInvariant();
        return unit switch
        {
            "em" or "rem" => number * 16,
            "vw" => number * device.ViewPortWidth / 100,
            "vh" => number * device.ViewPortHeight / 100,
            "" => number,
            _ => CssUnits.TryConvert(number, unit, name == "resolution" ? "dpi" : "px", out var result) ? result : Double.NaN,
        };
    }
}
