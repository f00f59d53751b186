namespace AngleSharp.Css;

using System;
using System.Text;

/// <summary>
/// Helpers for the text of CSS.
/// </summary>
static class CssUtilities
{
    /// <summary>
    /// Serializes the identifier as CSS: characters that would not be read back as this
    /// identifier are escaped, for example "1x" as "\31 x".
    /// </summary>
    /// <param name="identifier">The identifier to serialize.</param>
    /// <returns>The escaped identifier.</returns>
    public static String Escape(String identifier)
    {
        var sb = new StringBuilder(identifier.Length);

        for (var i = 0; i < identifier.Length; i++)
        {
            var c = identifier[i];

            if (c == '\0')
            {
                sb.Append('\uFFFD');
            }
            else if ((c >= '\u0001' && c <= '\u001F') || c == '\u007F' ||
                (Char.IsAsciiDigit(c) && (i == 0 || (i == 1 && identifier[0] == '-'))))
            {
                // Control characters and a leading digit are escaped as hex code points.
                sb.Append('\\').Append(((Int32)c).ToString("x")).Append(' ');
            }
            else if (c >= '\u0080' || (c == '-' && (i > 0 || identifier.Length > 1)) || c == '_' || Char.IsAsciiLetterOrDigit(c))
            {
                sb.Append(c);
            }
            else
            {
                sb.Append('\\').Append(c);
            }
        }

        return sb.ToString();
    }
}
