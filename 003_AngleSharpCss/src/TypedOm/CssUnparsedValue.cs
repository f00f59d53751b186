/*
 * Holds a value as an ordered list of segments, each either a literal string or a
 * CssVariableReferenceValue, and builds such lists by scanning text for var() references. FromText
 * walks the text once and skips quoted strings, backslash escapes and comments, so a var( inside
 * them is not taken as a reference. When IsVarFunction matches and TryParseReference succeeds, the
 * pending literal and the reference are added, and scanning resumes after the closing parenthesis.
 * TryParseReference uses FindClosingParenthesis and FindTopLevelComma, which share SkipString's
 * quote handling, and parses any fallback recursively until the depth reaches ValueNesting.Limit.
 */
namespace AngleSharp.Css.TypedOm;

using AngleSharp.Css.Parser;
using AngleSharp.Attributes;
using AngleSharp.Text;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// A value consisting of a mixture of literals and references to other
/// properties - most prominently custom properties.
/// </summary>
[DomName("CSSUnparsedValue")]
public sealed class CssUnparsedValue : CssStyleValue, IReadOnlyList<Object>
{
    /// <summary>
    /// The list is mutable through the indexer, and its order is the order in which ToString writes
    /// the segments.
    /// </summary>
    private readonly List<Object> _segments;

    /// <summary>
    /// Creates a new unparsed value from a collection of segments.
    /// </summary>
    /// <param name="members">The literals and references of the value.</param>
    [DomConstructor]
    public CssUnparsedValue(IEnumerable<Object> members)
    {
        // ToList runs eagerly, so a null or wrongly typed member makes Validate throw here and the
        // whole construction fails.
        _segments = (members ?? throw new ArgumentNullException(nameof(members)))
            .Select(CssUnparsedValue.Validate)
            .ToList();
    }

    /// <summary>
    /// Used by FromText, whose segments are already strings or references; it takes the list as is,
    /// without validating it.
    /// </summary>
    private CssUnparsedValue(List<Object> segments)
    {
        _segments = segments;
    }

    /// <summary>
    /// Gets or sets the segment at the given position.
    /// </summary>
    [DomName("item")]
    public Object this[Int32 index]
    {
        get => _segments[index];
        set
        {
            // Setting at the index equal to the count appends, so the list can grow one item at a
            // time; other out-of-range indices go to the list indexer and throw there.
            if (index == _segments.Count)
            {
                _segments.Add(CssUnparsedValue.Validate(value));
            }
            else
            {
                _segments[index] = CssUnparsedValue.Validate(value);
            }
        }
    }

    /// <summary>
    /// Gets the number of segments.
    /// </summary>
    [DomName("length")]
    public Int32 Length => _segments.Count;

    Int32 IReadOnlyCollection<Object>.Count => _segments.Count;

    /// <summary>
    /// Gets an enumerator over the segments.
    /// </summary>
    public IEnumerator<Object> GetEnumerator() => _segments.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>
    /// Converts the value to its text representation.
    /// </summary>
    public override String ToString()
    {
        var sb = new StringBuilder();

        foreach (var segment in _segments)
        {
            // Segments are joined with no separator; a reference writes itself as var(name) or
            // var(name,fallback).
            sb.Append(segment.ToString());
        }

        return sb.ToString();
    }

    /// <summary>
    /// Converts the text representation of a value - e.g. of a custom
    /// property - into unparsed segments, extracting the references to
    /// other properties.
    /// </summary>
    internal static CssUnparsedValue FromText(String text) =>
        CssUnparsedValue.FromText(text, 0);

    /// <summary>
    /// start marks where the current literal run began and index is the scan position; e.g. "1px
    /// var(--a) 2px" yields "1px ", a reference to --a, and " 2px".
    /// </summary>
    private static CssUnparsedValue FromText(String text, Int32 depth)
    {
        var segments = new List<Object>();
        var start = 0;
        var index = 0;

        while (index < text.Length)
        {
            var c = text[index];

            if (c is '"' or '\'')
            {
                // SkipString returns the position after the closing quote, or the end of the text
                // if the string is never closed.
                index = CssUnparsedValue.SkipString(text, index);
            }
            else if (c == '\\')
            {
                // Skips the backslash and the escaped character, clamped so that a trailing
                // backslash just ends the scan.
                index = Math.Min(index + 2, text.Length);
            }
            else if (c == '/' && index + 1 < text.Length && text[index + 1] == '*')
            {
                var end = text.IndexOf("*/", index + 2, StringComparison.Ordinal);
                // An unterminated comment consumes the rest of the text.
                index = end < 0 ? text.Length : end + 2;
            }
            else if (CssUnparsedValue.IsVarFunction(text, index) &&
                     CssUnparsedValue.TryParseReference(text, index, depth, out var reference, out var next))
            {
                if (index > start)
                {
                    // The pending literal is added only if it is non-empty, so two adjacent
                    // references have no empty string between them.
                    segments.Add(text[start..index]);
                }

                segments.Add(reference!);
                // Both positions jump past the closing parenthesis, so the next literal starts
                // right after the reference.
                start = index = next;
            }
            else
            {
                // A var( whose reference fails to parse, e.g. with no closing parenthesis or an
                // invalid name, stays part of the literal text.
                index++;
            }
        }

        // Adds the trailing literal; an empty text yields a value with no segments.
        if (start < text.Length)
        {
            segments.Add(text[start..]);
        }

        return new CssUnparsedValue(segments);
    }

    private static Boolean IsVarFunction(String text, Int32 index)
    {
        if (index + 4 > text.Length ||
            String.Compare(text, index, "var(", 0, 4, StringComparison.OrdinalIgnoreCase) != 0)
        {
            return false;
        }

        // E.g. 'foovar(' must not be interpreted as var(
        if (index > 0)
        {
            var c = text[index - 1];
            // A preceding backslash also blocks the match, since the v would then be escaped.
            if (c.IsName() || c == '\\')
            {
                return false;
            }
        }

        return true;
    }

    private static Boolean TryParseReference(
        String text,
        Int32 index,
        Int32 depth,
        out CssVariableReferenceValue? reference,
        out Int32 next)
    {
        // start is the first character after "var(". When no closing parenthesis is found, next is
        // meaningless, but the method returns false and the caller ignores it.
        var start = index + 4;
        var end = CssUnparsedValue.FindClosingParenthesis(text, start);
        reference = null;
        next = end + 1;

        if (end < 0)
        {
            return false;
        }

        var comma = CssUnparsedValue.FindTopLevelComma(text, start, end);
        // The name runs up to the first top-level comma or the closing parenthesis and is trimmed;
        // e.g. "var( --x , red)" gives "--x".
        var name = text[start..(comma < 0 ? end : comma)].Trim();

        // "--" alone is rejected; at least one character must follow it.
        if (!name.StartsWith("--", StringComparison.Ordinal) || name.Length < 3)
        {
            return false;
        }

        CssUnparsedValue? fallback = null;

        if (comma >= 0)
        {
            // The fallback is everything between the comma and the closing parenthesis, untrimmed;
            // "var(--a, b, c)" gives " b, c", because only the first top-level comma splits.
            var raw = text[(comma + 1)..end];
            // Below the nesting limit, the fallback is scanned for its own references; at the
            // limit it is kept as one literal, which bounds recursion on deeply nested var().
            fallback = depth + 1 < ValueNesting.Limit
                ? CssUnparsedValue.FromText(raw, depth + 1)
                : new CssUnparsedValue([raw]);
        }

        reference = new CssVariableReferenceValue(name, fallback);
        return true;
    }

    private static Int32 FindClosingParenthesis(String text, Int32 start)
    {
        // level counts parentheses opened after start, and only a ')' at level zero closes the
        // var(; in "var(--a, calc(1 + 2))" the ')' of calc lowers level to zero, and the next ')'
        // is returned.
        var level = 0;
        var index = start;

        while (index < text.Length)
        {
            var c = text[index];

            if (c is '"' or '\'')
            {
                index = CssUnparsedValue.SkipString(text, index);
            }
            else if (c == '\\')
            {
                // An escaped parenthesis is skipped and does not change the level.
                index += 2;
            }
            else
            {
                if (c == '(')
                {
                    level++;
                }
                else if (c == ')')
                {
                    if (level == 0)
                    {
                        return index;
                    }

                    level--;
                }

                index++;
            }
        }

        // -1 means the parentheses never balance, and TryParseReference then fails.
        return -1;
    }

    /// <summary>
    /// Searches only between start and end; commas inside nested parentheses or strings are
    /// ignored.
    /// </summary>
    private static Int32 FindTopLevelComma(String text, Int32 start, Int32 end)
    {
        var level = 0;
        var index = start;

        while (index < end)
        {
            var c = text[index];

            if (c is '"' or '\'')
            {
                index = CssUnparsedValue.SkipString(text, index);
            }
            else if (c == '\\')
            {
                index += 2;
            }
            else if (c == '(')
            {
                level++;
                index++;
            }
            else if (c == ')')
            {
                level--;
                index++;
            }
            else if (c == ',' && level == 0)
            {
                return index;
            }
            else
            {
                index++;
            }
        }

        return -1;
    }

    /// <summary>
    /// Expects index at the opening quote. A backslash skips the next character, so an escaped
    /// quote does not end the string.
    /// </summary>
    private static Int32 SkipString(String text, Int32 index)
    {
        var quote = text[index];
        index++;

        while (index < text.Length)
        {
            var c = text[index];

            if (c == '\\')
            {
                index += 2;
            }
            else if (c == quote)
            {
                return index + 1;
            }
            else
            {
                index++;
            }
        }

        return text.Length;
    }

    /// <summary>
    /// Shared by the public constructor and the indexer setter, so a string or a reference is the
    /// only segment that can be stored.
    /// </summary>
    private static Object Validate(Object? segment) => segment switch
    {
        String text => text,
        CssVariableReferenceValue reference => reference,
        null => throw new ArgumentNullException(nameof(segment)),
        _ => throw new ArgumentException("A segment has to be a string or a variable reference.", nameof(segment)),
    };
}
