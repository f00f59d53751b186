/*
 * Parses JSON text by recursive descent. Every reader advances one shared index passed by
 * reference and leaves it just past what it consumed. Objects become string-keyed dictionaries,
 * arrays become object arrays, numbers become doubles, and true, false and null map to their .NET
 * values. Errors are FormatExceptions carrying the zero-based character position where reading
 * failed.
 */
namespace AngleSharp.Io.Dom
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// A minimal, dependency-free JSON reader. It produces dictionaries,
    /// object arrays, strings, doubles, booleans, and null.
    /// </summary>
    internal static class JsonReader
    {
        /// <summary>
        /// Limits nesting: with depth 0 at the top, 512 nested objects or arrays are accepted and
        /// the 513th is rejected, which bounds recursion.
        /// </summary>
        private const Int32 MaxDepth = 512;

        public static Object? Parse(String text)
        {
            var index = 0;
            var value = ReadValue(text, ref index, 0);
            // Only whitespace may follow the top-level value; for "1 2" the index stops at 2 and
            // an error is thrown. Empty text already fails in ReadValue at position 0.
            SkipWhitespace(text, ref index);

            if (index != text.Length)
            {
                throw Error(index);
            }

            return value;
        }

        private static Object? ReadValue(String text, ref Int32 index, Int32 depth)
        {
            SkipWhitespace(text, ref index);

            if (index >= text.Length)
            {
                throw Error(index);
            }

            switch (text[index])
            {
                case '{':
                    if (depth >= MaxDepth)
                    {
                        // Breaking out of the switch reaches the error throw below instead of
                        // recursing deeper.
                        break;
                    }

                    return ReadObject(text, ref index, depth + 1);
                case '[':
                    if (depth >= MaxDepth)
                    {
                        break;
                    }

                    return ReadArray(text, ref index, depth + 1);
                case '"':
                    return ReadString(text, ref index);
                case 't':
                    return ReadLiteral(text, ref index, "true", true);
                case 'f':
                    return ReadLiteral(text, ref index, "false", false);
                case 'n':
                    return ReadLiteral(text, ref index, "null", null);
                default:
                    // Any other character is treated as the start of a number, so an unexpected
                    // token such as a closing brace yields an empty number text and fails there.
                    return ReadNumber(text, ref index);
            }

            throw Error(index);
        }

        private static Dictionary<String, Object?> ReadObject(String text, ref Int32 index, Int32 depth)
        {
            var result = new Dictionary<String, Object?>();
            index++;
            SkipWhitespace(text, ref index);

            if (index < text.Length && text[index] == '}')
            {
                index++;
                return result;
            }

            while (true)
            {
                SkipWhitespace(text, ref index);

                // After a comma a key is required, so a trailing comma as in {"a":1,} is rejected
                // here.
                if (index >= text.Length || text[index] != '"')
                {
                    throw Error(index);
                }

                var key = ReadString(text, ref index);
                SkipWhitespace(text, ref index);
                Expect(text, ref index, ':');
                // A repeated key overwrites the earlier value, so the last occurrence wins.
                result[key] = ReadValue(text, ref index, depth);
                SkipWhitespace(text, ref index);

                if (index < text.Length && text[index] == ',')
                {
                    index++;
                    continue;
                }

                break;
            }

            Expect(text, ref index, '}');
            return result;
        }

        private static Object?[] ReadArray(String text, ref Int32 index, Int32 depth)
        {
            var result = new List<Object?>();
            index++;
            SkipWhitespace(text, ref index);

            if (index < text.Length && text[index] == ']')
            {
                index++;
                return result.ToArray();
            }

            while (true)
            {
                // A trailing comma in an array reaches ReadValue with ']' and fails through the
                // number path.
                result.Add(ReadValue(text, ref index, depth));
                SkipWhitespace(text, ref index);

                if (index < text.Length && text[index] == ',')
                {
                    index++;
                    continue;
                }

                break;
            }

            Expect(text, ref index, ']');
            return result.ToArray();
        }

        private static String ReadString(String text, ref Int32 index)
        {
            var builder = new StringBuilder();
            // Skips the opening quote; the loop returns on the closing one.
            index++;

            while (index < text.Length)
            {
                var c = text[index++];

                if (c == '"')
                {
                    return builder.ToString();
                }

                if (c != '\\')
                {
                    builder.Append(c);
                    continue;
                }

                if (index >= text.Length)
                {
                    // A backslash at the very end leaves the loop and falls through to the
                    // unterminated-string error.
                    break;
                }

                var escape = text[index++];

                switch (escape)
                {
                    case 'b':
                        builder.Append('\b');
                        break;
                    case 'f':
                        builder.Append('\f');
                        break;
                    case 'n':
                        builder.Append('\n');
                        break;
                    case 'r':
                        builder.Append('\r');
                        break;
                    case 't':
                        builder.Append('\t');
                        break;
                    case 'u':
                        Int32 codePoint;

                        if (index + 4 > text.Length ||
                            !Int32.TryParse(text.Substring(index, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out codePoint))
                        {
                            throw Error(index);
                        }

                        builder.Append((Char)codePoint);
                        index += 4;
                        break;
                    default:
                        // Any other escaped character is kept as is. This covers quote, backslash
                        // and slash, and also passes unknown escapes such as \q as q.
                        builder.Append(escape);
                        break;
                }
            }

            throw Error(index);
        }

        private static Double ReadNumber(String text, ref Int32 index)
        {
            var start = index;

            // Collects a run of characters that may appear in a number and leaves validation to
            // Double.TryParse with invariant culture. Its rules are looser than JSON's, so text
            // such as +1 or .5 is accepted.
            while (index < text.Length && "+-0123456789.eE".IndexOf(text[index]) >= 0)
            {
                index++;
            }

            Double result;

            if (!Double.TryParse(text.Substring(start, index - start), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                throw Error(start);
            }

            return result;
        }

        private static Object? ReadLiteral(String text, ref Int32 index, String literal, Object? value)
        {
            // Compares the literal at the current position ordinally; a truncated literal such as
            // tru at the end of the text does not match and throws.
            if (String.CompareOrdinal(text, index, literal, 0, literal.Length) != 0)
            {
                throw Error(index);
            }

            index += literal.Length;
            return value;
        }

        private static void Expect(String text, ref Int32 index, Char c)
        {
            if (index >= text.Length || text[index] != c)
            {
                throw Error(index);
            }

            index++;
        }

        private static void SkipWhitespace(String text, ref Int32 index)
        {
            // Only the four JSON whitespace characters are skipped.
            while (index < text.Length && (text[index] == ' ' || text[index] == '\t' || text[index] == '\n' || text[index] == '\r'))
            {
                index++;
            }
        }

        private static FormatException Error(Int32 index)
        {
            return new FormatException("Unexpected token in JSON at position " + index + ".");
        }
    }
}
