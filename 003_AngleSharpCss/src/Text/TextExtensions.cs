namespace AngleSharp.Text;

using System;
using System.Globalization;

/// <summary>
/// The character and string tests that the CSS readers use.
/// </summary>
public static class TextExtensions
{
    /// <summary>
    /// Compares two strings, ignoring the case of ASCII letters.
    /// </summary>
    public static Boolean Isi(this String? current, String? other) => String.Equals(current, other, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Lower-cases the ASCII letters of the string.
    /// </summary>
    public static String ToLowerFast(this String value) => value.ToLowerInvariant();

    /// <summary>
    /// Parses the string as a number of the invariant culture.
    /// </summary>
    /// <param name="value">The text.</param>
    /// <param name="defaultValue">The result when the text is no number.</param>
    public static Double ToDouble(this String value, Double defaultValue = 0) =>
        Double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? number : defaultValue;

    /// <summary>
    /// Tests for an ASCII digit.
    /// </summary>
    public static Boolean IsDigit(this Char c) => c >= '0' && c <= '9';

    /// <summary>
    /// Tests for CSS whitespace: space, tab, line feed, form feed and carriage return.
    /// </summary>
    public static Boolean IsSpaceCharacter(this Char c) => c is ' ' or '\t' or '\n' or '\f' or '\r';

    /// <summary>
    /// Tests for a character that may start a CSS name: a letter, an underscore or a non-ASCII character.
    /// </summary>
    public static Boolean IsNameStart(this Char c) => (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || c == '_' || (c >= '\u0080' && c != Symbols.EndOfFile);

    /// <summary>
    /// Tests for a character that may continue a CSS name.
    /// </summary>
    public static Boolean IsName(this Char c) => c.IsNameStart() || c.IsDigit() || c == '-';

    /// <summary>
    /// Skips CSS whitespace and comments.
    /// </summary>
    public static void SkipSpacesAndComments(this StringSource source)
    {
        while (true)
        {
            if (source.Current.IsSpaceCharacter())
            {
                source.Next();
            }
            else if (source.Current == '/' && source.Peek(1) == '*')
            {
                var end = source.Content.IndexOf("*/", source.Index + 2, StringComparison.Ordinal);
                source.BackTo(end < 0 ? source.Content.Length : end + 2);
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Reads a CSS identifier (without escapes).
    /// </summary>
    /// <returns>The identifier, or null with the position unchanged.</returns>
    public static String? ParseCustomIdent(this StringSource source)
    {
        var start = source.Index;
        var c = source.Current;

        if (c == '-' && (source.Peek(1).IsNameStart() || source.Peek(1) == '-'))
        {
            c = source.Next();
        }

        if (!c.IsNameStart() && !(c == '-' && source.Index > start))
        {
            source.BackTo(start);
            return null;
        }

        while (source.Next().IsName())
        {
        }

        return source.Content.Substring(start, source.Index - start);
    }

    /// <summary>
    /// Serializes the text as a CSS string in double quotes.
    /// </summary>
    public static String CssString(this String value)
    {
        var text = new System.Text.StringBuilder("\"");

        foreach (var c in value)
        {
            text.Append(c is '"' or '\\' ? "\\" + c : c == '\0' ? "\uFFFD" : c < ' ' || c == '\u007F' ? $"\\{(Int32)c:x} " : c.ToString());
        }

        return text.Append('"').ToString();
    }

    /// <summary>
    /// Writes a CSS function with its argument, such as url("a").
    /// </summary>
    public static String CssFunction(this String name, String argument) => $"{name}({argument})";

    /// <summary>
    /// Splits the text of a dimension into its number and its unit.
    /// </summary>
    /// <param name="value">The text, such as "12.5px".</param>
    /// <param name="result">The number, or NaN.</param>
    /// <returns>The unit, empty if there is none.</returns>
    public static String CssUnit(this String value, out Double result)
    {
        var end = value.Length;

        while (end > 0 && !value[end - 1].IsDigit() && value[end - 1] != '.' && value[end - 1] != '%')
        {
            end--;
        }

        // An exponent such as 1e3 belongs to the number, "1em" does not.
        var number = value.Substring(0, end);
        result = number.Length > 0 ? number.ToDouble(Double.NaN) : Double.NaN;
        return value.Substring(end);
    }
}
