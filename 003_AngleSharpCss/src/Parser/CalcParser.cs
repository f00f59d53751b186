namespace AngleSharp.Css.Parser;

using AngleSharp.Css.Values;
using AngleSharp.Text;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// Reads numbers, dimensions, percentages and the math functions calc(), min(), max() and
/// clamp() with their expressions.
/// </summary>
public static class CalcParser
{
    /// <summary>
    /// Reads a calc() function.
    /// </summary>
    /// <returns>The function, or null with the position unchanged.</returns>
    public static CssCalcValue? ParseCalc(this StringSource source)
    {
        var start = source.Index;

        if (ReadFunction(source, FunctionNames.Calc) && ParseSum(source) is ICssValue expression && Close(source))
        {
            return new CssCalcValue(expression);
        }

        source.BackTo(start);
        return null;
    }

    /// <summary>
    /// Reads a min(), max() or clamp() function.
    /// </summary>
    /// <returns>The function, or null with the position unchanged.</returns>
    public static CssMathValue? ParseMath(this StringSource source)
    {
        var start = source.Index;

        foreach (var name in new[] { FunctionNames.Min, FunctionNames.Max, FunctionNames.Clamp })
        {
            if (ReadFunction(source, name))
            {
                var arguments = new List<ICssValue>();

                while (ParseSum(source) is ICssValue argument)
                {
                    arguments.Add(argument);
                    source.SkipSpacesAndComments();

                    if (source.Current != ',')
                    {
                        break;
                    }

                    source.Next();
                }

                var count = arguments.Count;

                if ((name == FunctionNames.Clamp ? count == 3 : count > 0) && Close(source))
                {
                    return new CssMathValue(name, arguments.ToArray());
                }

                break;
            }
        }

        source.BackTo(start);
        return null;
    }

    /// <summary>
    /// Reads a number, a dimension or a percentage.
    /// </summary>
    /// <returns>The value, or null with the position unchanged.</returns>
    public static ICssValue? ParseAtomicExpression(this StringSource source)
    {
        var start = source.Index;
        var c = source.Current;

        if (c is '+' or '-')
        {
            c = source.Next();
        }

        var digits = 0;

        while (c.IsDigit())
        {
            c = source.Next();
            digits++;
        }

        if (c == '.' && source.Peek(1).IsDigit())
        {
            c = source.Next();

            while (c.IsDigit())
            {
                c = source.Next();
                digits++;
            }
        }

        if (digits == 0)
        {
            source.BackTo(start);
            return null;
        }

        // An exponent needs digits: 1e3 is a number, 1em a dimension.
        if (c is 'e' or 'E')
        {
            var offset = source.Peek(1) is '+' or '-' ? 2 : 1;

            if (source.Peek(offset).IsDigit())
            {
                c = source.BackTo(source.Index + offset);

                while (c.IsDigit())
                {
                    c = source.Next();
                }
            }
        }

        var value = Double.Parse(source.Content.AsSpan(start, source.Index - start), NumberStyles.Float, CultureInfo.InvariantCulture);

        if (c == '%')
        {
            source.Next();
            return new CssLengthValue(value, CssLengthType.Percent);
        }

        var unit = source.ParseCustomIdent();
        return unit is null ? new CssLengthValue(value, CssLengthType.Number) : new CssMetricValue(value, unit);
    }

    /// <summary>
    /// Reads sums and differences of products: the operators + and - need whitespace on both sides.
    /// </summary>
    private static ICssValue? ParseSum(StringSource source)
    {
        var left = ParseProduct(source);

        while (left is not null)
        {
            var index = source.Index;
            source.SkipSpacesAndComments();
            var op = source.Current;

            if (source.Index == index || op is not ('+' or '-') || !source.Peek(1).IsSpaceCharacter())
            {
                source.BackTo(index);
                break;
            }

            source.Next();

            if (ParseProduct(source) is not ICssValue right)
            {
                return null;
            }

            left = op == '+' ? new CssCalcAddExpression(left, right) : new CssCalcSubExpression(left, right);
        }

        return left;
    }

    private static ICssValue? ParseProduct(StringSource source)
    {
        var left = ParseOperand(source);

        while (left is not null)
        {
            var index = source.Index;
            source.SkipSpacesAndComments();
            var op = source.Current;

            if (op is not ('*' or '/'))
            {
                source.BackTo(index);
                break;
            }

            source.Next();

            if (ParseOperand(source) is not ICssValue right)
            {
                return null;
            }

            left = op == '*' ? new CssCalcMulExpression(left, right) : new CssCalcDivExpression(left, right);
        }

        return left;
    }

    private static ICssValue? ParseOperand(StringSource source)
    {
        source.SkipSpacesAndComments();

        if (source.Current == '(')
        {
            var start = source.Index;
            source.Next();

            if (ParseSum(source) is ICssValue inner && Close(source))
            {
                return new CssCalcBracketExpression(inner);
            }

            source.BackTo(start);
            return null;
        }

        return source.ParseCalc() as ICssValue ?? source.ParseMath() as ICssValue ?? source.ParseAtomicExpression();
    }

    private static Boolean ReadFunction(StringSource source, String name)
    {
        var start = source.Index;

        if (source.ParseCustomIdent().Isi(name) && source.Current == '(')
        {
            source.Next();
            return true;
        }

        source.BackTo(start);
        return false;
    }

    private static Boolean Close(StringSource source)
    {
        source.SkipSpacesAndComments();

        if (source.Current == ')')
        {
            source.Next();
            return true;
        }

        return false;
    }
}

/// <summary>
/// Reads dimensions of one kind.
/// </summary>
public static class UnitParser
{
    private static readonly HashSet<String> AngleUnits = new(StringComparer.OrdinalIgnoreCase) { "deg", "grad", "rad", "turn" };

    /// <summary>
    /// Reads an angle, or a math function (calc(), min(), max(), clamp()).
    /// </summary>
    /// <returns>The value, or null with the position unchanged.</returns>
    public static ICssValue? ParseAngleOrCalc(this StringSource source)
    {
        var start = source.Index;
        var value = source.ParseCalc() as ICssValue ?? source.ParseMath() ?? source.ParseAtomicExpression();

        if (value is CssCalcValue or CssMathValue || (value is ICssMetricValue metric && AngleUnits.Contains(metric.UnitString)))
        {
            return value;
        }

        source.BackTo(start);
        return null;
    }
}

/// <summary>
/// Reads values made of several parts.
/// </summary>
public static class CompoundParser
{
    /// <summary>
    /// Reads an image-set() (or -webkit-image-set()), kept as written.
    /// </summary>
    public static ICssImageValue? ParseImageSet(this StringSource source) =>
        ValueConverters.ReadFunction(source, name => name.Isi("image-set") || name.Isi("-webkit-image-set")) is { } text ? new CssImageFunctionValue(text) : null;

    /// <summary>
    /// Reads a paint(): the name of a paint definition, then its arguments, each kept as its text.
    /// </summary>
    public static ICssImageValue? ParsePaint(this StringSource source)
    {
        var start = source.Index;

        if (ValueConverters.ReadFunction(source, name => name.Isi("paint")) is { } text)
        {
            // The arguments split at the commas outside nested parentheses.
            var parts = new List<String>();
            var depth = 0;
            var from = "paint(".Length;

            for (var i = from; i < text.Length; i++)
            {
                depth += text[i] == '(' ? 1 : text[i] == ')' ? -1 : 0;

                if (depth < 0 || (depth == 0 && text[i] == ','))
                {
                    parts.Add(text[from..i].Trim());
                    from = i + 1;
                }
            }

            var name = parts[0];

            if (name.Length > 0 && name[0].IsNameStart() && name.All(m => m.IsName()))
            {
                return new CssPaintValue(name, parts.Skip(1).Select(m => (ICssValue)new CssAnyValue(m)).ToArray());
            }
        }

        source.BackTo(start);
        return null;
    }
}
