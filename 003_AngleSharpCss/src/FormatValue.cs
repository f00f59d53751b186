namespace AngleSharp.Css;

using System;
using System.Globalization;

/// <summary>
/// Writes numbers as CSS text.
/// </summary>
public static class FormatValue
{
    /// <summary>
    /// Writes the number in the invariant culture, without exponent and without trailing
    /// zeros: 1, 0.5, -2, 1e-7 as 0.0000001.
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

        var text = value.ToString("R", CultureInfo.InvariantCulture);
        // "R" may use an exponent; CSS text has none.
        return text.Contains('E') ? value.ToString("0.#############################", CultureInfo.InvariantCulture) : text == "-0" ? "0" : text;
    }
}
