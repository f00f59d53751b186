namespace AngleSharp.Css;

using System;
using System.Globalization;

/// <summary>
/// Writes numbers as CSS text.
/// </summary>
public static class FormatValue
{
    /// <summary>
    /// Writes the number in the invariant culture, rounded to at most six decimals, without
    /// exponent and without trailing zeros: 1, 0.5, -2, 0.1 + 0.2 as 0.3, 1e-7 as 0.
    /// </summary>
    /// <param name="value">The number.</param>
    /// <returns>The CSS text of the number.</returns>
    public static String CssStringify(Double value)
    {
        if (Double.IsNaN(value))
        {
            return "NaN";
        }
        else if (Double.IsInfinity(value))
        {
            return value > 0 ? "infinity" : "-infinity";
        }

        value = Math.Round(value, 6);
        var text = value.ToString("R", CultureInfo.InvariantCulture);
        // "R" may use an exponent; CSS text has none.
        return text.Contains('E') ? value.ToString("0.#############################", CultureInfo.InvariantCulture) : text == "-0" ? "0" : text;
    }
}
