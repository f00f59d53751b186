/*
 * Turns CSS value grammar into converters that read from a StringSource and return a value or
 * null. The numeric converters parse a calc(), math or plain value, reify it to a numeric type and
 * test that type. The public combinators Or, Keywords and Declared build bigger grammars from
 * smaller ones. The private parsers handle urls, colours, transforms, positions, shadows, radii
 * and shapes. Almost every reader saves the index first and calls BackTo with it on failure, so a
 * null result leaves the position where it was and the next alternative can start from the same
 * place.
 */
namespace AngleSharp.Css;

using AngleSharp.Css.Converters;
using AngleSharp.Css.Painting;
using AngleSharp.Css.Parser;
using AngleSharp.Css.Parser.Tokens;
using AngleSharp.Css.TypedOm;
using AngleSharp.Css.Values;
using AngleSharp.Text;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The converters of the CSS value types.
/// </summary>
public static class ValueConverters
{
    /// <summary>&lt;length&gt;</summary>
    public static readonly IValueConverter LengthConverter = Numeric(m => m.Matches(CssNumericBaseType.Length), zero: true);
    /// <summary>&lt;number&gt;</summary>
    public static readonly IValueConverter NumberConverter = Numeric(m => m.IsNumber);
    /// <summary>&lt;percentage&gt;</summary>
    public static readonly IValueConverter PercentConverter = Numeric(m => m.Matches(CssNumericBaseType.Percent));
    /// <summary>&lt;length-percentage&gt;</summary>
    public static readonly IValueConverter LengthOrPercentConverter = Numeric(m => m.MatchesLengthPercentage(), zero: true);
    /// <summary>&lt;color&gt; with currentcolor</summary>
    public static readonly IValueConverter CurrentColorConverter = new ClassValueConverter<ICssValue>(ParseColor);
    /// <summary>&lt;url&gt;</summary>
    public static readonly IValueConverter UrlConverter = new ClassValueConverter<CssUrlValue>(ParseUrl);
    /// <summary>&lt;gradient&gt;</summary>
    public static readonly IValueConverter GradientConverter = new ClassValueConverter<CssImageFunctionValue>(source =>
        ReadFunction(source, name => name.EndsWith("-gradient", StringComparison.OrdinalIgnoreCase)) is { } text ? new CssImageFunctionValue(text) : null);
    /// <summary>&lt;image&gt;: a url, a gradient, an image-set() or a paint().</summary>
    public static readonly IValueConverter ImageConverter = Or(UrlConverter, GradientConverter,
        new ClassValueConverter<ICssImageValue>(CompoundParser.ParseImageSet), new ClassValueConverter<ICssImageValue>(CompoundParser.ParsePaint));
    /// <summary>&lt;integer&gt;</summary>
    public static readonly IValueConverter IntegerConverter = Numeric(m => m.IsNumber, integer: true);
    /// <summary>&lt;time&gt;</summary>
    public static readonly IValueConverter TimeConverter = Numeric(m => m.Matches(CssNumericBaseType.Time));
    /// <summary>&lt;resolution&gt;</summary>
    public static readonly IValueConverter ResolutionConverter = Numeric(m => m.Matches(CssNumericBaseType.Resolution));
    /// <summary>&lt;transform-function&gt;</summary>
    public static readonly IValueConverter TransformConverter = new ClassValueConverter<ICssValue>(ParseTransform);
    /// <summary>&lt;string&gt;</summary>
    public static readonly IValueConverter StringConverter = new ClassValueConverter<CssStringValue>(source =>
        ReadToken(source, CssTokenType.String) is { } token ? new CssStringValue(token.Data) : null);
    /// <summary>&lt;custom-ident&gt;: any identifier.</summary>
    public static readonly IValueConverter IdentifierConverter = new ClassValueConverter<CssIdentifierValue>(source =>
        source.ParseCustomIdent() is { } ident ? new CssIdentifierValue(ident) : null);
    /// <summary>&lt;position&gt;: one or two lengths, percentages or side keywords.</summary>
    public static readonly IValueConverter PositionConverter = new ClassValueConverter<CssPoint2D>(ParsePosition);
    /// <summary>&lt;shadow&gt;: inset, two to four lengths and a colour.</summary>
    public static readonly IValueConverter ShadowConverter = new ClassValueConverter<CssShadowValue>(ParseShadow);
    /// <summary>The radii of border-radius: one to four, then optionally a slash and one to four more.</summary>
    public static readonly IValueConverter RadiusConverter = new ClassValueConverter<CssRadiusValue>(ParseRadius);
    /// <summary>&lt;shape&gt;: rect() of four lengths or auto.</summary>
    public static readonly IValueConverter ShapeConverter = new ClassValueConverter<CssShapeValue>(ParseShape);
    /// <summary>Any text, as a custom property takes it.</summary>
    public static readonly IValueConverter AnyConverter = new ClassValueConverter<ICssValue>(source =>
    {
        // Takes everything from the read position to the end, trimmed of CSS whitespace, so an
        // empty rest gives an empty text rather than null.
        var text = source.Content.Substring(source.Index).Trim(' ', '\t', '\n', '\r', '\f');
        // Moving to the end tells the caller the whole input was used.
        source.BackTo(source.Content.Length);
        return CssPropertySyntax.HasReferences(text) ? new CssReferenceValue(text) : new CssAnyValue(text);
    });

    /// <summary>
    /// Maps each transform function name, in any case, to its argument kinds and the number it
    /// requires; for example translate is ("LL", 1), so translate(5px) and translate(5px, 10%) both
    /// pass, while matrix3d needs all 16 numbers.
    /// </summary>
    private static readonly Dictionary<String, (String Kinds, Int32 Min)> TransformFunctions = new(StringComparer.OrdinalIgnoreCase)
    {
        // The kind of each argument: L length-percentage, D length, A angle, N number; optional
        // arguments follow the required ones.
        { "translate", ("LL", 1) }, { "translatex", ("L", 1) }, { "translatey", ("L", 1) }, { "translatez", ("D", 1) }, { "translate3d", ("LLD", 3) },
        { "scale", ("NN", 1) }, { "scalex", ("N", 1) }, { "scaley", ("N", 1) }, { "scalez", ("N", 1) }, { "scale3d", ("NNN", 3) },
        { "rotate", ("A", 1) }, { "rotatex", ("A", 1) }, { "rotatey", ("A", 1) }, { "rotatez", ("A", 1) }, { "rotate3d", ("NNNA", 4) },
        { "skew", ("AA", 1) }, { "skewx", ("A", 1) }, { "skewy", ("A", 1) }, { "perspective", ("D", 1) },
        { "matrix", ("NNNNNN", 6) }, { "matrix3d", (new String('N', 16), 16) },
    };

    /// <summary>
    /// The keywords ParsePosition accepts besides lengths and percentages.
    /// </summary>
    private static readonly String[] Sides = ["left", "center", "right", "top", "bottom"];

    /// <summary>
    /// Tries the converters in order; the first value read wins.
    /// </summary>
    public static IValueConverter Or(params IValueConverter[] converters) => new ClassValueConverter<ICssValue>(source =>
    {
        // The start is saved once so that each converter is tried from the same place.
        var start = source.Index;

        foreach (var converter in converters)
        {
            var value = converter.Convert(source);

            if (value is not null)
            {
                return value;
            }

            // Rewinds after each failure, even if the converter already did, so a partial read
            // never leaks into the next alternative.
            source.BackTo(start);
        }

        return null;
    });

    /// <summary>
    /// Reads one of the keywords, in any case.
    /// </summary>
    public static IValueConverter Keywords(params String[] keywords) => new ClassValueConverter<CssIdentifierValue>(source =>
    {
        var start = source.Index;
        // The identifier is lowercased before the lookup, and Contains compares exactly, so the
        // keywords must be given in lowercase; "INSET" then matches Keywords("inset") and is
        // stored as "inset".
        var ident = source.ParseCustomIdent()?.ToLowerFast();

        if (ident is not null && keywords.Contains(ident))
        {
            return new CssIdentifierValue(ident);
        }

        source.BackTo(start);
        return null;
    });

    /// <summary>
    /// Reads the whole declared text of a property: a CSS-wide keyword, a text with var(),
    /// env() or attr() references (checked when they are substituted), or a value of the converter.
    /// </summary>
    public static IValueConverter Declared(IValueConverter converter) => new ClassValueConverter<ICssValue>(source =>
    {
        // Looks ahead at the whole rest of the text without moving, because a keyword or a
        // reference must fill the entire declaration.
        var rest = source.Content.Substring(source.Index).Trim(' ', '\t', '\n', '\r', '\f');

        if (CssPropertySyntax.IsCssWideKeyword(rest) || CssPropertySyntax.HasReferences(rest))
        {
            // These cases take all the rest, so the position goes to the end.
            source.BackTo(source.Content.Length);
            // A reference text is kept as written for later substitution, while a CSS-wide keyword
            // is lowercased.
            return CssPropertySyntax.HasReferences(rest) ? new CssReferenceValue(rest) : new CssSpecialValue(rest.ToLowerFast());
        }

        // Nothing has moved yet, so the converter reads from the original position.
        return converter.Convert(source);
    });

    /// <summary>
    /// Builds a converter for one numeric grammar: accept tests the reified type, zero lets a plain
    /// 0 count as a length, and integer rejects fractions.
    /// </summary>
    private static IValueConverter Numeric(Func<CssNumericType, Boolean> accept, Boolean zero = false, Boolean integer = false) => new ClassValueConverter<ICssValue>(source =>
    {
        var start = source.Index;
        // Tries calc() first, then the math functions, then a single number, dimension or
        // percentage.
        var value = source.ParseCalc() as ICssValue ?? source.ParseMath() ?? source.ParseAtomicExpression();
        // The type stays null when nothing was read or when reification gives no type; a plain
        // number passes through the zero rule or through accept, with integer also needing
        // Math.Floor to leave it unchanged, so IntegerConverter takes "4" but not "3.5".
        // LengthConverter on "0" fails accept but passes the zero rule, so it returns a
        // CssLengthValue with CssLengthType.Zero, while NumberConverter keeps "0" as a Number.
        var type = value is null ? null : CssStyleValueReifier.ReifyNumeric(value)?.NumericType;

        // A plain 0 is also a length; an integer is a plain number without a fraction.
        if (value is CssLengthValue { Type: CssLengthType.Number } number
            ? (zero && number.Value == 0) || (accept(type!) && (!integer || Math.Floor(number.Value) == number.Value))
            : type is not null && accept(type))
        {
            // A plain 0 taken as a length is marked as such, so it reifies as 0px.
            return value is CssLengthValue { Type: CssLengthType.Number } zeroLength && !accept(type!) ? new CssLengthValue(zeroLength.Value, CssLengthType.Zero) : value;
        }

        // Every rejected read, including a value that parsed but had the wrong type, is undone.
        source.BackTo(start);
        return null;
    });

    /// <summary>
    /// Reads the next token with the tokenizer, if it is of one of the types; spaces and
    /// comments before it are skipped.
    /// </summary>
    private static CssToken? ReadToken(StringSource source, params CssTokenType[] types)
    {
        // Skipped spaces and comments are not restored when null is returned; callers that need
        // the old position keep their own start.
        source.SkipSpacesAndComments();
        // The tokenizer works on its own TextSource over the same content, starting at the current
        // index, so a rejected token does not move the source.
        var text = new TextSource(source.Content) { Index = source.Index };
        var token = new CssTokenizer(text).Get();

        if (types.Contains(token.Type))
        {
            // On a match the source jumps to where the tokenizer stopped, which consumes the
            // token.
            source.BackTo(text.Index);
            return token;
        }

        return null;
    }

    /// <summary>
    /// Reads a function whose name passes the test, up to its closing parenthesis.
    /// </summary>
    /// <returns>The text of the function, or null with the position unchanged.</returns>
    internal static String? ReadFunction(StringSource source, Func<String, Boolean> name)
    {
        var start = source.Index;

        // The name must be followed directly by '(' with no space between.
        if (source.ParseCustomIdent() is { } ident && name(ident) && source.Current == '(')
        {
            // The loop starts on the opening '(' with depth 0, so the first step raises it to 1;
            // every '(' and ')' in the text is counted.
            for (var depth = 0; !source.IsDone; source.Next())
            {
                depth += source.Current == '(' ? 1 : source.Current == ')' ? -1 : 0;

                // Depth back to 0 means the matching ')' was reached; the returned text runs from
                // the start of the name through that parenthesis, so "rgb(1, 2, 3)" is returned
                // whole.
                if (depth == 0)
                {
                    source.Next();
                    return source.Content.Substring(start, source.Index - start);
                }
            }
        }

        // Reached on a name mismatch or when the text ends before the parentheses balance.
        source.BackTo(start);
        return null;
    }

    private static CssUrlValue? ParseUrl(StringSource source)
    {
        var start = source.Index;
        // Accepts an unquoted url token, or a function token checked next to be url followed by a
        // quoted string.
        var token = ReadToken(source, CssTokenType.Url, CssTokenType.Function);

        if (token?.Type == CssTokenType.Url)
        {
            return new CssUrlValue(token.Data);
        }
        else if (token is not null && token.Data.Isi(FunctionNames.Url) && ReadToken(source, CssTokenType.String) is { } text && ReadToken(source, CssTokenType.RoundBracketClose) is not null)
        {
            return new CssUrlValue(text.Data);
        }

        source.BackTo(start);
        return null;
    }

    private static ICssValue? ParseColor(StringSource source)
    {
        var start = source.Index;
        var ident = source.ParseCustomIdent();
        String? text = null;

        // An identifier not followed by '(' can only be a named colour; it is lowercased and
        // checked against CanvasColor.Normalize.
        if (ident is not null && source.Current != '(')
        {
            return CanvasColor.Normalize(ident) is not null ? new CssIdentifierValue(ident.ToLowerFast()) : Fail(source, start);
        }

        // Rewinds because the identifier may be the name of a colour function, which ReadFunction
        // reads again from the start.
        source.BackTo(start);

        if (source.Current == '#')
        {
            source.Next();
            // If no identifier follows the '#', the text starts as just "#" and the loop below
            // gathers the name characters.
            text = "#" + source.ParseCustomIdent();

            // A hash such as #00f starts with a digit, which is no identifier start.
            while (source.Current.IsName())
            {
                text += source.Current;
                source.Next();
            }
        }
        else
        {
            text = ReadFunction(source, name => name.ToLowerFast() is "rgb" or "rgba" or "hsl" or "hsla");
        }

        // Hex and function texts must also be accepted by CanvasColor.Normalize, and the value
        // keeps the text as written.
        return text is not null && CanvasColor.Normalize(text) is not null ? new CssColorValue(text) : Fail(source, start);
    }

    private static ICssValue? ParseTransform(StringSource source)
    {
        var start = source.Index;
        var name = source.ParseCustomIdent();

        // The name must be in TransformFunctions and followed directly by '('.
        if (name is null || source.Current != '(' || !TransformFunctions.TryGetValue(name, out var signature))
        {
            return Fail(source, start);
        }

        source.Next();
        var args = new List<ICssValue>();

        // Reads at most one argument per kind, so extra arguments are left unread and the later
        // ')' check fails.
        foreach (var kind in signature.Kinds)
        {
            source.SkipSpacesAndComments();

            // The first argument takes no comma; every later one needs a comma before it.
            if (args.Count > 0 && source.Current == ',')
            {
                source.Next();
                source.SkipSpacesAndComments();
            }
            else if (args.Count > 0)
            {
                // No comma means the optional arguments are absent; Min decides below whether that
                // is enough.
                break;
            }

            var converter = kind switch
            {
                'L' => LengthOrPercentConverter,
                'D' => LengthConverter,
                'A' => new ClassValueConverter<ICssValue>(UnitParser.ParseAngleOrCalc),
                _ => NumberConverter,
            };
            // When the angle parser fails and the text starts with '0', a plain number is read
            // instead, so rotate(0) is accepted.
            var value = converter.Convert(source) ?? (kind == 'A' && source.Current == '0' ? NumberConverter.Convert(source) : null);

            if (value is null)
            {
                return Fail(source, start);
            }

            args.Add(value);
        }

        source.SkipSpacesAndComments();

        // For example translate3d(1px, 2px) has 2 of the 3 required arguments and fails here.
        if (args.Count < signature.Min || source.Current != ')')
        {
            return Fail(source, start);
        }

        source.Next();
        var a = args.ToArray();
        // Gives null for an optional argument that was not written.
        ICssValue? Arg(Int32 index) => index < a.Length ? a[index] : null;
        // Builds unitless axis components for the single-axis rotations.
        ICssValue Axis(Double value) => new CssLengthValue(value, CssLengthType.Number);

        // The lowercased name picks the value: scale(2) uses 2 for both x and y, rotatex(30deg)
        // becomes rotate3d(1, 0, 0, 30deg), and any name not listed is matrix or matrix3d, which
        // keep the arguments as they are.
        return name.ToLowerFast() switch
        {
            "translate" => new CssTranslateValue(a[0], Arg(1), null, "translate"),
            "translatex" => new CssTranslateValue(a[0], null, null, "translateX"),
            "translatey" => new CssTranslateValue(null, a[0], null, "translateY"),
            "translatez" => new CssTranslateValue(null, null, a[0], "translateZ"),
            "translate3d" => new CssTranslateValue(a[0], a[1], a[2]),
            "scale" => new CssScaleValue("scale", a[0], Arg(1) ?? a[0], null),
            "scalex" => new CssScaleValue("scaleX", a[0], null, null),
            "scaley" => new CssScaleValue("scaleY", null, a[0], null),
            "scalez" => new CssScaleValue("scaleZ", null, null, a[0]),
            "scale3d" => new CssScaleValue("scale3d", a[0], a[1], a[2]),
            "rotate" => new CssRotateValue("rotate", null, null, null, a[0]),
            "rotatex" => new CssRotateValue("rotate3d", Axis(1), Axis(0), Axis(0), a[0]),
            "rotatey" => new CssRotateValue("rotate3d", Axis(0), Axis(1), Axis(0), a[0]),
            "rotatez" => new CssRotateValue("rotate3d", Axis(0), Axis(0), Axis(1), a[0]),
            "rotate3d" => new CssRotateValue("rotate3d", a[0], a[1], a[2], a[3]),
            "skew" => new CssSkewValue("skew", a[0], Arg(1)),
            "skewx" => new CssSkewValue(FunctionNames.SkewX, a[0], null),
            "skewy" => new CssSkewValue(FunctionNames.SkewY, null, a[0]),
            "perspective" => new CssPerspectiveValue(a[0]),
            _ => new CssMatrixValue(a),
        };
    }

    private static CssPoint2D? ParsePosition(StringSource source)
    {
        var start = source.Index;
        var values = new List<ICssValue>();

        // Reads up to two values, each a length-percentage or one of Sides; the first that fails
        // ends the loop.
        while (values.Count < 2)
        {
            source.SkipSpacesAndComments();
            var value = LengthOrPercentConverter.Convert(source) ?? Keywords(Sides).Convert(source);

            if (value is null)
            {
                break;
            }

            values.Add(value);
        }

        // Only an empty position fails; a single value is completed below.
        if (values.Count == 0)
        {
            source.BackTo(start);
            return null;
        }

        // A vertical keyword first, as in "top left", swaps the pair; a keyword stands for its percentage.
        var x = values[0];
        // A single value gets center as its partner.
        var y = values.Count > 1 ? values[1] : new CssIdentifierValue("center");

        // For "top" alone, x is top and y is center, so the swap gives center top, which becomes
        // 50% 0%.
        if (x.CssText is "top" or "bottom" || y.CssText is "left" or "right")
        {
            (x, y) = (y, x);
        }

        // Keywords become percentages: left and top 0, right and bottom 100, center 50.
        ICssValue Percent(ICssValue value) => value is CssIdentifierValue ident
            ? new CssLengthValue(ident.CssText switch { "left" or "top" => 0, "right" or "bottom" => 100, _ => 50 }, CssLengthType.Percent)
            : value;

        return new CssPoint2D(Percent(x), Percent(y));
    }

    private static CssShadowValue? ParseShadow(StringSource source)
    {
        var start = source.Index;
        var inset = false;
        ICssValue? color = null;
        var lengths = new List<ICssValue>();

        // The parts may come in any order; inset is taken once, at most four lengths and one
        // colour, and the loop stops when nothing more matches.
        while (true)
        {
            source.SkipSpacesAndComments();

            if (!inset && Keywords("inset").Convert(source) is not null)
            {
                inset = true;
            }
            else if (lengths.Count < 4 && LengthConverter.Convert(source) is { } length)
            {
                lengths.Add(length);
            }
            else if (color is null && CurrentColorConverter.Convert(source) is { } value)
            {
                color = value;
            }
            else
            {
                break;
            }
        }

        // Both offsets are required; "inset 2px 3px red" passes, "red 2px" does not.
        if (lengths.Count < 2)
        {
            source.BackTo(start);
            return null;
        }

        // Blur and spread are null when not written.
        return new CssShadowValue(inset, lengths[0], lengths[1], lengths.ElementAtOrDefault(2), lengths.ElementAtOrDefault(3), color);
    }

    private static CssRadiusValue? ParseRadius(StringSource source)
    {
        var start = source.Index;
        // One reader of one to four length-percentages serves both halves.
        var radii = LengthOrPercentConverter.Many(1, 4);
        var horizontal = radii.Convert(source) as CssTupleValue;
        // Without a slash the vertical radii are the horizontal ones.
        var vertical = horizontal;
        // Spaces are skipped before looking for the slash, so trailing spaces are consumed even
        // when there is none.
        source.SkipSpacesAndComments();

        if (horizontal is not null && source.Current == '/')
        {
            source.Next();
            source.SkipSpacesAndComments();
            vertical = radii.Convert(source) as CssTupleValue;
        }

        // A slash with no valid radii after it fails the whole value.
        if (horizontal is null || vertical is null)
        {
            source.BackTo(start);
            return null;
        }

        // Missing corners repeat their opposite corner, as with margin.
        static IEnumerable<ICssValue> Corners(ICssValue[] c) => [c[0], c.ElementAtOrDefault(1) ?? c[0], c.ElementAtOrDefault(2) ?? c[0], c.ElementAtOrDefault(3) ?? c.ElementAtOrDefault(1) ?? c[0]];
        // The eight values are the four horizontal corners, then the four vertical ones; "1px 2px
        // 3px" expands to 1px 2px 3px 2px.
        return new CssRadiusValue([.. Corners(horizontal.Items), .. Corners(vertical.Items)]);
    }

    private static CssShapeValue? ParseShape(StringSource source)
    {
        var start = source.Index;

        if (source.ParseCustomIdent().Isi("rect") && source.Current == '(')
        {
            source.Next();
            // Each edge is a length or auto.
            var edge = Or(LengthConverter, Keywords("auto"));
            var edges = new List<ICssValue?>();

            while (edges.Count < 4)
            {
                source.SkipSpacesAndComments();

                // Commas between edges are optional, so rect(1px 2px 3px 4px) and rect(1px, 2px,
                // 3px, 4px) both read.
                if (edges.Count > 0 && source.Current == ',')
                {
                    source.Next();
                    source.SkipSpacesAndComments();
                }

                if (edge.Convert(source) is not { } value)
                {
                    break;
                }

                // An auto edge is stored as null, which CssShapeValue writes back as auto.
                edges.Add(value is CssIdentifierValue ? null : value);
            }

            source.SkipSpacesAndComments();

            // Exactly four edges and a closing parenthesis are needed, in the order top, right,
            // bottom, left.
            if (edges.Count == 4 && source.Current == ')')
            {
                source.Next();
                return new CssShapeValue(edges[0], edges[1], edges[2], edges[3]);
            }
        }

        source.BackTo(start);
        return null;
    }

    /// <summary>
    /// Rewinds and returns null in one expression, so a failing branch can be written inline in a
    /// return.
    /// </summary>
    private static ICssValue? Fail(StringSource source, Int32 start)
    {
        source.BackTo(start);
        return null;
    }
}
