/*
 * Turns a CSS transform string into one matrix array. Parse moves a shared position index through
 * the text. For each function it reads the name up to '(', ReadArguments collects the numbers with
 * their unit suffixes, and Function matches the name and argument count to a matrix built by
 * DomMatrixReadOnly. That matrix is multiplied into the running result in the order the functions
 * appear. Any unknown function, wrong argument count, unparsable number or wrong unit ends in a
 * FormatException.
 */
namespace AngleSharp.Dom.Geometry;

using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Turns a CSS transform list, e.g. "translate(10px, 5px) rotate(45deg)", into one matrix
/// (the product of the functions from left to right), as DOMMatrix's setMatrixValue needs it.
/// There is no element to resolve relative lengths against, so only absolute units are taken.
/// </summary>
static class TransformListParser
{
    /// <summary>
    /// Parses the text; an empty text or "none" is the identity.
    /// </summary>
    /// <param name="text">The CSS text.</param>
    /// <param name="is2D">Whether no 3D function occurs.</param>
    /// <returns>The values column by column.</returns>
    /// <exception cref="FormatException">The text is no transform list.</exception>
    public static Double[] Parse(String text, out Boolean is2D)
    {
        var result = DomMatrixReadOnly.Identity();
        var position = 0;
        is2D = true;
        // Leading whitespace is skipped first, so an empty or all-whitespace text never enters the
        // loop and comes back as the identity.
        SkipSpace(text, ref position);

        // The whole trimmed text is compared, so "none" is accepted only on its own; "none
        // rotate(1deg)" falls into the loop and fails.
        if (String.Equals(text.Trim(), "none", StringComparison.OrdinalIgnoreCase))
        {
            return result;
        }

        while (position < text.Length)
        {
            var start = position;

            // Function names are made of ASCII letters, digits and hyphens.
            while (position < text.Length && (Char.IsAsciiLetterOrDigit(text[position]) || text[position] == '-'))
            {
                position++;
            }

            // Fails on an empty name, on the end of the text, or when '(' does not follow the name
            // at once. For example, "rotate (45deg)" fails because of the space, and a comma
            // between functions fails because ',' ends an empty name.
            if (position == start || position >= text.Length || text[position] != '(')
            {
                throw Error(text);
            }

            // Lowercased, so "translateX" and "TRANSLATEX" both match the "translatex" case.
            var name = text[start..position].ToLowerInvariant();
            var args = ReadArguments(text, ref position);
            result = DomMatrixReadOnly.Multiply(result, Function(name, args, ref is2D, text));
            SkipSpace(text, ref position);
        }

        return result;
    }

    static Double[] Function(String name, List<(Double Value, String Unit)> args, ref Boolean is2D, String text)
    {
        var count = args.Count;
        var flat = true;
        Double[] values;

        switch (name)
        {
            case "matrix" when count == 6:
                // All six arguments must be unitless, or Number throws.
                values = DomMatrixReadOnly.Create2D(Number(args[0]), Number(args[1]), Number(args[2]), Number(args[3]), Number(args[4]), Number(args[5]));
                break;
            case "matrix3d" when count == 16:
                // The sixteen unitless numbers are used as given, in argument order.
                values = args.ConvertAll(Number).ToArray();
                flat = false;
                break;
            case "translate" when count is 1 or 2:
                // A single argument translates along x only, so "translate(10px)" gives (10, 0,
                // 0).
                values = DomMatrixReadOnly.Translation(Length(args[0]), count == 2 ? Length(args[1]) : 0.0, 0.0);
                break;
            case "translatex" when count == 1:
                values = DomMatrixReadOnly.Translation(Length(args[0]), 0.0, 0.0);
                break;
            case "translatey" when count == 1:
                values = DomMatrixReadOnly.Translation(0.0, Length(args[0]), 0.0);
                break;
            case "translatez" when count == 1:
                values = DomMatrixReadOnly.Translation(0.0, 0.0, Length(args[0]));
                flat = false;
                break;
            case "translate3d" when count == 3:
                values = DomMatrixReadOnly.Translation(Length(args[0]), Length(args[1]), Length(args[2]));
                flat = false;
                break;
            case "scale" when count is 1 or 2:
                // args[count - 1] is args[0] when there is one argument, so "scale(2)" scales both
                // axes by 2, while "scale(2, 3)" gives 2 and 3.
                values = DomMatrixReadOnly.Scaling(Factor(args[0]), Factor(args[count - 1]), 1.0);
                break;
            case "scalex" when count == 1:
                values = DomMatrixReadOnly.Scaling(Factor(args[0]), 1.0, 1.0);
                break;
            case "scaley" when count == 1:
                values = DomMatrixReadOnly.Scaling(1.0, Factor(args[0]), 1.0);
                break;
            case "scalez" when count == 1:
                values = DomMatrixReadOnly.Scaling(1.0, 1.0, Factor(args[0]));
                flat = false;
                break;
            case "scale3d" when count == 3:
                values = DomMatrixReadOnly.Scaling(Factor(args[0]), Factor(args[1]), Factor(args[2]));
                flat = false;
                break;
            case "rotate" when count == 1:
                // Uses the same z axis as rotatez, but leaves `flat` true, so it alone keeps is2D.
                values = DomMatrixReadOnly.Rotation(0.0, 0.0, 1.0, Angle(args[0]));
                break;
            case "rotatex" when count == 1:
                values = DomMatrixReadOnly.Rotation(1.0, 0.0, 0.0, Angle(args[0]));
                flat = false;
                break;
            case "rotatey" when count == 1:
                values = DomMatrixReadOnly.Rotation(0.0, 1.0, 0.0, Angle(args[0]));
                flat = false;
                break;
            case "rotatez" when count == 1:
                values = DomMatrixReadOnly.Rotation(0.0, 0.0, 1.0, Angle(args[0]));
                flat = false;
                break;
            case "rotate3d" when count == 4:
                // The axis components must be unitless; only the fourth argument is an angle.
                values = DomMatrixReadOnly.Rotation(Number(args[0]), Number(args[1]), Number(args[2]), Angle(args[3]));
                flat = false;
                break;
            case "skew" when count is 1 or 2:
                values = DomMatrixReadOnly.Skewing(Angle(args[0]), count == 2 ? Angle(args[1]) : 0.0);
                break;
            case "skewx" when count == 1:
                values = DomMatrixReadOnly.Skewing(Angle(args[0]), 0.0);
                break;
            case "skewy" when count == 1:
                values = DomMatrixReadOnly.Skewing(0.0, Angle(args[0]));
                break;
            case "perspective" when count == 1:
                // Lengths below 1px count as 1px, so the division stays finite.
                values = DomMatrixReadOnly.Identity();
                // With values stored column by column, index 11 is column 2, row 3. For example,
                // "perspective(100px)" stores -0.01, and "perspective(0)" stores -1.
                values[11] = -1.0 / Math.Max(Length(args[0]), 1.0);
                flat = false;
                break;
            default:
                throw Error(text);
        }

        is2D &= flat;
        return values;
    }

    /// <summary>
    /// Reads "(a, b, …)" from the opening parenthesis on: numbers with an optional unit or %,
    /// separated by commas.
    /// </summary>
    static List<(Double Value, String Unit)> ReadArguments(String text, ref Int32 position)
    {
        var args = new List<(Double, String)>();
        // Steps over the '(' that Parse stopped on. An empty list such as "rotate()" then parses
        // an empty span and throws.
        position++;
        SkipSpace(text, ref position);

        while (true)
        {
            var start = position;

            if (position < text.Length && (text[position] == '+' || text[position] == '-'))
            {
                position++;
            }

            // Several dots are accepted here, but TryParse then rejects a text such as "1.2.3".
            while (position < text.Length && (Char.IsAsciiDigit(text[position]) || text[position] == '.'))
            {
                position++;
            }

            // The exponent is taken only when a digit, or a sign and then a digit, follows the
            // 'e'. So "1em" stays value 1 with unit "em", while "1e3px" gives 1000 with unit "px".
            if (position + 1 < text.Length && (text[position] == 'e' || text[position] == 'E') &&
                (Char.IsAsciiDigit(text[position + 1]) || position + 2 < text.Length && (text[position + 1] == '+' || text[position + 1] == '-') && Char.IsAsciiDigit(text[position + 2])))
            {
                position += 2;

                while (position < text.Length && Char.IsAsciiDigit(text[position]))
                {
                    position++;
                }
            }

            // Uses the invariant culture, so '.' is the decimal separator whatever the current
            // locale is.
            if (!Double.TryParse(text.AsSpan(start, position - start), NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
            {
                throw Error(text);
            }

            start = position;

            // A unit is any run of ASCII letters or '%'. It is lowercased below, so "PX" and "px"
            // behave the same.
            while (position < text.Length && (Char.IsAsciiLetter(text[position]) || text[position] == '%'))
            {
                position++;
            }

            args.Add((value, text[start..position].ToLowerInvariant()));
            SkipSpace(text, ref position);

            // After each argument there must be ')' or ','. A trailing comma, as in "(1, )", makes
            // the next number parse fail.
            if (position < text.Length && text[position] == ')')
            {
                position++;
                return args;
            }
            else if (position < text.Length && text[position] == ',')
            {
                position++;
                SkipSpace(text, ref position);
            }
            else
            {
                throw Error(text);
            }
        }
    }

    /// <summary>
    /// An argument with any unit, "%" included, throws here.
    /// </summary>
    static Double Number((Double Value, String Unit) arg) =>
        arg.Unit.Length == 0 ? arg.Value : throw new FormatException("A number was expected.");

    /// <summary>
    /// A percentage becomes a fraction, so "50%" gives 0.5. Any other unit goes on to Number and
    /// throws.
    /// </summary>
    static Double Factor((Double Value, String Unit) arg) =>
        arg.Unit == "%" ? arg.Value / 100.0 : Number(arg);

    /// <summary>
    /// An absolute length in px; a unitless value must be 0.
    /// </summary>
    static Double Length((Double Value, String Unit) arg) => arg.Unit switch
    {
        "" when arg.Value == 0.0 => 0.0,
        "px" => arg.Value,
        "cm" => arg.Value * 96.0 / 2.54,
        "mm" => arg.Value * 96.0 / 25.4,
        "q" => arg.Value * 96.0 / 101.6,
        "in" => arg.Value * 96.0,
        "pt" => arg.Value * 96.0 / 72.0,
        "pc" => arg.Value * 16.0,
        _ => throw new FormatException("An absolute length was expected."),
    };

    /// <summary>
    /// An angle in degrees; a unitless value must be 0.
    /// </summary>
    static Double Angle((Double Value, String Unit) arg) => arg.Unit switch
    {
        "" when arg.Value == 0.0 => 0.0,
        "deg" => arg.Value,
        "rad" => arg.Value * 180.0 / Math.PI,
        "grad" => arg.Value * 0.9,
        "turn" => arg.Value * 360.0,
        _ => throw new FormatException("An angle was expected."),
    };

    static void SkipSpace(String text, ref Int32 position)
    {
        // Whitespace here means space, tab, line feed, carriage return and form feed only.
        while (position < text.Length && (text[position] is ' ' or '\t' or '\n' or '\r' or '\f'))
        {
            position++;
        }
    }

    /// <summary>
    /// The message quotes the whole input text, not the part that failed.
    /// </summary>
    static FormatException Error(String text) => new($"The text '{text}' is no transform list.");
}
