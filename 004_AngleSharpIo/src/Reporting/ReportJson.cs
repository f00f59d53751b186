/*
 * Turns reports, report bodies, dictionaries, sequences and primitive values into compact JSON
 * text. Serialize hands the value to Write, which picks a case by runtime type and recurses
 * through WriteObject and WriteArray, and WriteString quotes every string and object key. Reports
 * and bodies are first turned into dictionaries, and object members are written in ordinal key
 * order, so equal input gives equal text whatever order the dictionaries hold their entries in.
 */
namespace AngleSharp.Io.Reporting
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    internal static class ReportJson
    {
        public static String Serialize(Object value)
        {
            var sb = new StringBuilder();
            // One builder is shared by the whole recursion, so nested values are appended in place
            // rather than built as separate strings.
            Write(sb, value);
            return sb.ToString();
        }

        private static void Write(StringBuilder sb, Object value)
        {
            switch (value)
            {
                case null:
                    sb.Append("null");
                    break;

                // String must be matched before IEnumerable further down, because a string is also
                // a sequence of characters and would otherwise be written as an array.
                case String text:
                    WriteString(sb, text);
                    break;

                case Boolean flag:
                    sb.Append(flag ? "true" : "false");
                    break;

                case Double number:
                    // JSON has no literal for NaN or the infinities, so such values are written as
                    // null rather than as text a parser would reject.
                    if (Double.IsNaN(number) || Double.IsInfinity(number))
                    {
                        sb.Append("null");
                    }
                    else
                    {
                        // The round-trip format with the invariant culture always uses a dot as
                        // the decimal separator, so 0.5 is written as 0.5 even when the current
                        // culture uses a comma.
                        sb.Append(number.ToString("R", CultureInfo.InvariantCulture));
                    }
                    break;

                case Single number:
                    if (Single.IsNaN(number) || Single.IsInfinity(number))
                    {
                        sb.Append("null");
                    }
                    else
                    {
                        sb.Append(number.ToString("R", CultureInfo.InvariantCulture));
                    }
                    break;

                // Integer types and Decimal are written unquoted in invariant form, so 1234 is
                // written as 1234, with no group separators.
                case Byte or SByte or Int16 or UInt16 or Int32 or UInt32 or Int64 or UInt64 or Decimal:
                    sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
                    break;

                case ReportBody body:
                    Write(sb, body.ToDictionary());
                    break;

                case Report report:
                    Write(sb, report.ToDictionary());
                    break;

                // Both dictionary cases come before IEnumerable, since dictionaries are enumerable
                // and would otherwise be written as arrays of key-value pairs.
                case IReadOnlyDictionary<String, Object> readonlyDictionary:
                    WriteObject(sb, readonlyDictionary);
                    break;

                case IDictionary<String, Object> dictionary:
                    WriteObject(sb, dictionary);
                    break;

                case IEnumerable items:
                    WriteArray(sb, items);
                    break;

                // Any other type, such as an enum or a date, is written as a quoted string of its
                // invariant-culture text.
                default:
                    WriteString(sb, Convert.ToString(value, CultureInfo.InvariantCulture));
                    break;
            }
        }

        private static void WriteObject(StringBuilder sb, IEnumerable<KeyValuePair<String, Object>> members)
        {
            var first = true;
            sb.Append('{');

            // Ordinal sorting puts uppercase before lowercase, so keys "url", "Age" and "type"
            // come out as Age, type, url.
            foreach (var member in members.OrderBy(member => member.Key, StringComparer.Ordinal))
            {
                // A comma goes before every member except the first, so an empty dictionary gives
                // {}.
                if (!first)
                {
                    sb.Append(',');
                }

                first = false;
                WriteString(sb, member.Key);
                sb.Append(':');
                Write(sb, member.Value);
            }

            sb.Append('}');
        }

        private static void WriteArray(StringBuilder sb, IEnumerable items)
        {
            var first = true;
            sb.Append('[');

            foreach (var item in items)
            {
                if (!first)
                {
                    sb.Append(',');
                }

                first = false;
                Write(sb, item);
            }

            sb.Append(']');
        }

        private static void WriteString(StringBuilder sb, String text)
        {
            sb.Append('"');

            foreach (var character in text)
            {
                switch (character)
                {
                    case '"':
                        sb.Append("\\\"");
                        break;

                    case '\\':
                        sb.Append("\\\\");
                        break;

                    case '\n':
                        sb.Append("\\n");
                        break;

                    case '\r':
                        sb.Append("\\r");
                        break;

                    case '\t':
                        sb.Append("\\t");
                        break;

                    case '\b':
                        sb.Append("\\b");
                        break;

                    case '\f':
                        sb.Append("\\f");
                        break;

                    default:
                        if (character < 32)
                        {
                            sb.Append("\\u").Append(((Int32)character).ToString("x4", CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            sb.Append(character);
                        }
                        break;
                }
            }

            sb.Append('"');
        }
    }
}
