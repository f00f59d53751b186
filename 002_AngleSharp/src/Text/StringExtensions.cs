namespace AngleSharp.Text;

using System;

/// <summary>
/// Helpers for strings.
/// </summary>
public static class StringExtensions
{
    /// <summary>
    /// Compares two strings ordinally.
    /// </summary>
    /// <param name="current">The one string.</param>
    /// <param name="other">The other string.</param>
    /// <returns>True, if both are null or have the same characters.</returns>
    public static Boolean Is(this String? current, String? other) => String.Equals(current, other, StringComparison.Ordinal);

    /// <summary>
    /// Checks whether the string matches the Name production of XML: a name start character,
    /// then name characters.
    /// </summary>
    /// <param name="str">The string to check.</param>
    /// <returns>True, if the string is an XML name.</returns>
    public static Boolean IsXmlName(this String str)
    {
        if (str.Length == 0)
        {
            return false;
        }

        for (var i = 0; i < str.Length; i++)
        {
            var isFirst = i == 0;
            var c = (Int32)str[i];

            // A surrogate pair is one character; a lone surrogate is in no allowed range.
            if (Char.IsHighSurrogate(str[i]) && i + 1 < str.Length && Char.IsLowSurrogate(str[i + 1]))
            {
                c = Char.ConvertToUtf32(str[i], str[++i]);
            }

            if (!IsNameStartCharacter(c) && (isFirst || !IsNameCharacter(c)))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Replaces the ASCII capitals A to Z by their lowercase letters.
    /// </summary>
    internal static String ToAsciiLowercase(this String str) =>
        String.Create(str.Length, str, static (chars, source) =>
        {
            for (var i = 0; i < source.Length; i++)
            {
                chars[i] = Char.IsAsciiLetterUpper(source[i]) ? (Char)(source[i] + 32) : source[i];
            }
        });

    private static Boolean IsNameStartCharacter(Int32 c) =>
        c == ':' || c == '_' ||
        ('A' <= c && c <= 'Z') ||
        ('a' <= c && c <= 'z') ||
        (0xC0 <= c && c <= 0xD6) ||
        (0xD8 <= c && c <= 0xF6) ||
        (0xF8 <= c && c <= 0x2FF) ||
        (0x370 <= c && c <= 0x37D) ||
        (0x37F <= c && c <= 0x1FFF) ||
        (0x200C <= c && c <= 0x200D) ||
        (0x2070 <= c && c <= 0x218F) ||
        (0x2C00 <= c && c <= 0x2FEF) ||
        (0x3001 <= c && c <= 0xD7FF) ||
        (0xF900 <= c && c <= 0xFDCF) ||
        (0xFDF0 <= c && c <= 0xFFFD) ||
        (0x10000 <= c && c <= 0xEFFFF);

    private static Boolean IsNameCharacter(Int32 c) =>
        c == '-' || c == '.' || c == 0xB7 ||
        ('0' <= c && c <= '9') ||
        (0x300 <= c && c <= 0x36F) ||
        (0x203F <= c && c <= 0x2040);
}
