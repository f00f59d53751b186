/*
 * Turns CSS colour text into the canvas's serialized form. Normalize trims and lowercases the
 * text, then tries "transparent", the name table, hex notation and finally the rgb(a) and hsl(a)
 * functions, and every successful path ends in Serialize. Function arguments are split by
 * SplitArguments and read by small parsers that clamp channels to 0–255 and percentages and alpha
 * to 0–1, and that wrap hues into [0, 360). Text that fails any step gives null rather than an
 * exception. The only state is the name table, which is built once when the type is initialized.
 */
namespace AngleSharp.Css.Painting;

using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Parses CSS colours for the canvas styles and serializes them as the canvas does: "#rrggbb"
/// when opaque, else "rgba(r, g, b, a)".
/// </summary>
public static class CanvasColor
{
    /// <summary>
    /// Pairs of name and six hex digits, separated by single spaces. Lookups are ordinal, so
    /// Normalize must lowercase its text first. currentcolor is fixed to black here.
    /// </summary>
    private static readonly Dictionary<String, UInt32> Names = CreateNames(
        "aliceblue f0f8ff antiquewhite faebd7 aqua 00ffff aquamarine 7fffd4 azure f0ffff beige f5f5dc bisque ffe4c4 black 000000 " +
        "blanchedalmond ffebcd blue 0000ff blueviolet 8a2be2 brown a52a2a burlywood deb887 cadetblue 5f9ea0 chartreuse 7fff00 " +
        "chocolate d2691e coral ff7f50 cornflowerblue 6495ed cornsilk fff8dc crimson dc143c cyan 00ffff darkblue 00008b " +
        "darkcyan 008b8b darkgoldenrod b8860b darkgray a9a9a9 darkgreen 006400 darkgrey a9a9a9 darkkhaki bdb76b darkmagenta 8b008b " +
        "darkolivegreen 556b2f darkorange ff8c00 darkorchid 9932cc darkred 8b0000 darksalmon e9967a darkseagreen 8fbc8f " +
        "darkslateblue 483d8b darkslategray 2f4f4f darkslategrey 2f4f4f darkturquoise 00ced1 darkviolet 9400d3 deeppink ff1493 " +
        "deepskyblue 00bfff dimgray 696969 dimgrey 696969 dodgerblue 1e90ff firebrick b22222 floralwhite fffaf0 forestgreen 228b22 " +
        "fuchsia ff00ff gainsboro dcdcdc ghostwhite f8f8ff gold ffd700 goldenrod daa520 gray 808080 green 008000 greenyellow adff2f " +
        "grey 808080 honeydew f0fff0 hotpink ff69b4 indianred cd5c5c indigo 4b0082 ivory fffff0 khaki f0e68c lavender e6e6fa " +
        "lavenderblush fff0f5 lawngreen 7cfc00 lemonchiffon fffacd lightblue add8e6 lightcoral f08080 lightcyan e0ffff " +
        "lightgoldenrodyellow fafad2 lightgray d3d3d3 lightgreen 90ee90 lightgrey d3d3d3 lightpink ffb6c1 lightsalmon ffa07a " +
        "lightseagreen 20b2aa lightskyblue 87cefa lightslategray 778899 lightslategrey 778899 lightsteelblue b0c4de lightyellow ffffe0 " +
        "lime 00ff00 limegreen 32cd32 linen faf0e6 magenta ff00ff maroon 800000 mediumaquamarine 66cdaa mediumblue 0000cd " +
        "mediumorchid ba55d3 mediumpurple 9370db mediumseagreen 3cb371 mediumslateblue 7b68ee mediumspringgreen 00fa9a " +
        "mediumturquoise 48d1cc mediumvioletred c71585 midnightblue 191970 mintcream f5fffa mistyrose ffe4e1 moccasin ffe4b5 " +
        "navajowhite ffdead navy 000080 oldlace fdf5e6 olive 808000 olivedrab 6b8e23 orange ffa500 orangered ff4500 orchid da70d6 " +
        "palegoldenrod eee8aa palegreen 98fb98 paleturquoise afeeee palevioletred db7093 papayawhip ffefd5 peachpuff ffdab9 " +
        "peru cd853f pink ffc0cb plum dda0dd powderblue b0e0e6 purple 800080 rebeccapurple 663399 red ff0000 rosybrown bc8f8f " +
        "royalblue 4169e1 saddlebrown 8b4513 salmon fa8072 sandybrown f4a460 seagreen 2e8b57 seashell fff5ee sienna a0522d " +
        "silver c0c0c0 skyblue 87ceeb slateblue 6a5acd slategray 708090 slategrey 708090 snow fffafa springgreen 00ff7f " +
        "steelblue 4682b4 tan d2b48c teal 008080 thistle d8bfd8 tomato ff6347 turquoise 40e0d0 violet ee82ee wheat f5deb3 " +
        "white ffffff whitesmoke f5f5f5 yellow ffff00 yellowgreen 9acd32 currentcolor 000000");

    /// <summary>
    /// Parses a CSS colour and serializes it for the canvas.
    /// </summary>
    /// <param name="value">The colour text, such as "red", "#0f08", "rgb(0 0 255 / 50%)" or "hsl(120, 100%, 50%)".</param>
    /// <returns>The serialized colour, or null if the text is no colour.</returns>
    public static String? Normalize(String? value)
    {
        var text = value?.Trim().ToLowerInvariant();

        // Whitespace-only text also ends here, because it has been trimmed to empty.
        if (String.IsNullOrEmpty(text))
        {
            return null;
        }
        else if (text == "transparent")
        {
            // Alpha 0 takes the rgba branch of Serialize, so this gives "rgba(0, 0, 0, 0)".
            return Serialize(0, 0, 0, 0);
        }
        else if (Names.TryGetValue(text, out var rgb))
        {
            // The table values fit in 24 bits, so the red shift needs no mask. Green and blue are
            // masked to their byte.
            return Serialize((Int32)(rgb >> 16), (Int32)(rgb >> 8) & 255, (Int32)rgb & 255, 1);
        }
        else if (text[0] == '#')
        {
            return ParseHex(text.Substring(1));
        }

        var open = text.IndexOf('(');

        // open <= 0 rejects text with no "(" and text that starts with "(", since neither has a
        // function name.
        if (open <= 0 || text[^1] != ')')
        {
            return null;
        }

        var name = text.Substring(0, open).TrimEnd();
        // Takes the text between the first "(" and the final ")".
        var args = SplitArguments(text.Substring(open + 1, text.Length - open - 2));

        if (args is null || (args.Count != 3 && args.Count != 4))
        {
            return null;
        }

        // Three arguments mean an opaque colour. With a fourth argument, that argument is the
        // alpha, and one that cannot be read rejects the whole colour.
        var alpha = args.Count == 4 ? ParseAlpha(args[3]) : 1;

        if (alpha is null)
        {
            return null;
        }
        else if (name is "rgb" or "rgba")
        {
            var r = ParseChannel(args[0]);
            var g = ParseChannel(args[1]);
            var b = ParseChannel(args[2]);
            return r is null || g is null || b is null ? null : Serialize(r.Value, g.Value, b.Value, alpha.Value);
        }
        else if (name is "hsl" or "hsla")
        {
            var h = ParseHue(args[0]);
            var s = ParsePercent(args[1]);
            var l = ParsePercent(args[2]);
            return h is null || s is null || l is null ? null : FromHsl(h.Value, s.Value, l.Value, alpha.Value);
        }

        return null;
    }

    private static Dictionary<String, UInt32> CreateNames(String table)
    {
        var parts = table.Split(' ');
        // The indexer assignment lets a repeated name keep its last value instead of throwing.
        var names = new Dictionary<String, UInt32>(parts.Length / 2, StringComparer.Ordinal);

        for (var i = 0; i < parts.Length; i += 2)
        {
            names[parts[i]] = UInt32.Parse(parts[i + 1], NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

        return names;
    }

    private static String? ParseHex(String hex)
    {
        // The parse only checks that every character is a hex digit. AllowHexSpecifier accepts no
        // sign or "0x", so "-fff" is rejected.
        if (hex.Length is not (3 or 4 or 6 or 8) || !UInt32.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out _))
        {
            return null;
        }

        // The short forms repeat each digit: #0f8 is #00ff88.
        var size = hex.Length <= 4 ? 1 : 2;
        // For example, "0f8" gives "00", "ff" and "88", which is 0, 255 and 136. In the long
        // forms, digit pair i starts at character 2i.
        Int32 Digit(Int32 i) => Convert.ToInt32(size == 1 ? new String(hex[i], 2) : hex.Substring(i * 2, 2), 16);
        // "#0f08" gets alpha 136 / 255 and serializes as "rgba(0, 255, 136, 0.533)".
        var alpha = hex.Length is 4 or 8 ? Digit(3) / 255.0 : 1;
        return Serialize(Digit(0), Digit(1), Digit(2), alpha);
    }

    /// <summary>
    /// Splits the arguments of a colour function, written either with commas or with spaces
    /// and a slash before the alpha.
    /// </summary>
    private static List<String>? SplitArguments(String text)
    {
        var list = new List<String>();
        var slash = text.IndexOf('/');

        if (text.Contains(','))
        {
            // A slash cannot be mixed with commas, so "0, 0, 255 / 0.5" is rejected.
            if (slash >= 0)
            {
                return null;
            }

            foreach (var part in text.Split(','))
            {
                list.Add(part.Trim());
            }
        }
        else
        {
            var main = slash >= 0 ? text.Substring(0, slash) : text;
            list.AddRange(main.Split((Char[]?)null, StringSplitOptions.RemoveEmptyEntries));

            if (slash >= 0)
            {
                // In the slash form, exactly three values must come before the slash. The text
                // after the slash becomes the fourth argument as one trimmed piece.
                if (list.Count != 3)
                {
                    return null;
                }

                list.Add(text.Substring(slash + 1).Trim());
            }
        }

        // An empty piece, as in "0,,255" or "0 0 255 /", rejects the whole list.
        return list.Exists(String.IsNullOrEmpty) ? null : list;
    }

    /// <summary>
    /// Leading or trailing spaces fail the parse, so the callers pass trimmed pieces. Infinite
    /// results are refused too.
    /// </summary>
    private static Double? ParseNumber(String text) =>
        Double.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out var number) && Double.IsFinite(number) ? number : null;

    /// <summary>
    /// Out-of-range percentages are clamped, so "150%" reads as 1.
    /// </summary>
    private static Double? ParsePercent(String text) =>
        text.EndsWith('%') && ParseNumber(text[..^1]) is Double number ? Math.Clamp(number / 100, 0, 1) : null;

    /// <summary>
    /// Math.Round rounds halves to even. "50%" is 127.5 and becomes 128, "12.5" becomes 12, and
    /// "300" is clamped to 255.
    /// </summary>
    private static Int32? ParseChannel(String text) =>
        text.EndsWith('%')
            ? ParsePercent(text) is Double fraction ? (Int32)Math.Round(fraction * 255) : null
            : ParseNumber(text) is Double number ? (Int32)Math.Round(Math.Clamp(number, 0, 255)) : null;

    private static Double? ParseAlpha(String text) =>
        text.EndsWith('%') ? ParsePercent(text) : ParseNumber(text) is Double number ? Math.Clamp(number, 0, 1) : null;

    private static Double? ParseHue(String text)
    {
        var factor = 1.0;

        // "grad" must be tested before "rad", because "100grad" also ends in "rad". A number
        // without a unit stays in degrees.
        foreach (var (unit, degrees) in new[] { ("deg", 1.0), ("grad", 0.9), ("rad", 180 / Math.PI), ("turn", 360.0) })
        {
            if (text.EndsWith(unit, StringComparison.Ordinal))
            {
                text = text[..^unit.Length];
                factor = degrees;
                break;
            }
        }

        // The modulo runs twice so that negative hues wrap: -90 gives 270, and "0.5turn" gives
        // 180.
        return ParseNumber(text) is Double number ? ((number * factor) % 360 + 360) % 360 : null;
    }

    private static String FromHsl(Double hue, Double saturation, Double lightness, Double alpha)
    {
        Int32 Channel(Double n)
        {
            // The offsets 0, 8 and 4 pick red, green and blue.
            var k = (n + hue / 30) % 12;
            var a = saturation * Math.Min(lightness, 1 - lightness);
            // For hsl(120, 100%, 50%), a is 0.5. Red has k = 4 and clamps to 1, which gives 0.
            // Green has k = 0 and clamps to -1, which gives 255. So the result is #00ff00.
            return (Int32)Math.Round(255 * (lightness - a * Math.Max(-1, Math.Min(Math.Min(k - 3, 9 - k), 1))));
        }

        return Serialize(Channel(0), Channel(8), Channel(4), alpha);
    }

    /// <summary>
    /// Opaque colours drop the alpha and use two lowercase hex digits per channel. Other colours
    /// round alpha to three decimals, so 0.5 prints as "0.5".
    /// </summary>
    private static String Serialize(Int32 r, Int32 g, Int32 b, Double alpha) =>
        alpha >= 1
            ? $"#{r:x2}{g:x2}{b:x2}"
            : $"rgba({r}, {g}, {b}, {FormatValue.CssStringify(Math.Round(alpha, 3))})";
}
