namespace AngleSharp.Css.TypedOm;

using System;
using System.Collections.Generic;

/// <summary>
/// Known units and the relations between them. A unit either stands on its
/// own, forms the base of a family (the fixed relations between the
/// measurement systems), or depends on its context.
/// </summary>
internal static class CssUnits
{
    /// <summary>
    /// Per-unit entry: the base type (null for plain numbers), the canonical unit of its family
    /// (null if it has none) and the factor that multiplies a value into that canonical unit.
    /// </summary>
    private readonly struct UnitInfo
    {
        public UnitInfo(CssNumericBaseType? baseType, String? canonical, Double factor)
        {
            BaseType = baseType;
            Canonical = canonical;
            Factor = factor;
        }

        public CssNumericBaseType? BaseType { get; }

        public String? Canonical { get; }

        public Double Factor { get; }
    }

    /// <summary>
    /// Keys are normalized (lower case) names, so lookups must go through Normalize first. Relative
    /// units share a base type with px but have no canonical unit, so they never convert to px or
    /// to one another.
    /// </summary>
    private static readonly Dictionary<String, UnitInfo> Units = new(StringComparer.Ordinal)
    {
        [CssUnits.Number] = new(null, null, 1),
        [CssUnits.Percent] = new(CssNumericBaseType.Percent, null, 1),
        // Lengths
        ["px"] = new(CssNumericBaseType.Length, "px", 1),
        ["cm"] = new(CssNumericBaseType.Length, "px", 96 / 2.54),
        ["mm"] = new(CssNumericBaseType.Length, "px", 96 / 25.4),
        ["q"] = new(CssNumericBaseType.Length, "px", 96 / 2.54 / 40),
        ["in"] = new(CssNumericBaseType.Length, "px", 96),
        ["pt"] = new(CssNumericBaseType.Length, "px", 96 / 72.0),
        ["pc"] = new(CssNumericBaseType.Length, "px", 96 / 6.0),
        ["em"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["rem"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["ex"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["rex"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["ch"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["rch"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["ic"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["ric"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["cap"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["rcap"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["lh"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["rlh"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["vw"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["vh"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["vi"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["vb"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["vmin"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["vmax"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["svw"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["svh"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["svi"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["svb"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["svmin"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["svmax"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["lvw"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["lvh"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["lvi"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["lvb"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["lvmin"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["lvmax"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["dvw"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["dvh"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["dvi"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["dvb"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["dvmin"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["dvmax"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["cqw"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["cqh"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["cqi"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["cqb"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["cqmin"] = CssUnits.Relative(CssNumericBaseType.Length),
        ["cqmax"] = CssUnits.Relative(CssNumericBaseType.Length),
        // Angles
        ["deg"] = new(CssNumericBaseType.Angle, "deg", 1),
        ["rad"] = new(CssNumericBaseType.Angle, "deg", 360 / (2 * Math.PI)),
        ["grad"] = new(CssNumericBaseType.Angle, "deg", 0.9),
        ["turn"] = new(CssNumericBaseType.Angle, "deg", 360),
        // Times
        ["ms"] = new(CssNumericBaseType.Time, "s", 0.001),
        ["s"] = new(CssNumericBaseType.Time, "s", 1),
        // Frequencies
        ["hz"] = new(CssNumericBaseType.Frequency, "hz", 1),
        ["khz"] = new(CssNumericBaseType.Frequency, "hz", 1e3),
        // Resolutions
        ["dppx"] = new(CssNumericBaseType.Resolution, "dppx", 1),
        ["x"] = new(CssNumericBaseType.Resolution, "dppx", 1),
        ["dpi"] = new(CssNumericBaseType.Resolution, "dppx", 1 / 96.0),
        ["dpcm"] = new(CssNumericBaseType.Resolution, "dppx", 2.54 / 96.0),
        // Flex
        ["fr"] = CssUnits.Relative(CssNumericBaseType.Flex),
    };

    /// <summary>
    /// Pseudo unit names used as keys for unitless numbers and percentages; Normalize maps "%" to
    /// Percent.
    /// </summary>
    public const String Number = "number";
    public const String Percent = "percent";

    /// <summary>
    /// Context-dependent units: a base type, no canonical unit, and a factor of 1 that is never
    /// applied.
    /// </summary>
    private static UnitInfo Relative(CssNumericBaseType type) => new(type, null, 1);

    /// <summary>
    /// Normalizes a unit, such that numbers are denoted by no unit and the
    /// case of the unit has no importance.
    /// </summary>
    /// <param name="unit">The unit to normalize.</param>
    /// <returns>The normalized unit name.</returns>
    public static String Normalize(String? unit)
    {
        // A null unit yields an empty string, which is not a key, so IsKnown rejects it.
        if (unit is null)
        {
            return String.Empty;
        }

        // ToLowerInvariant makes "PX" and "px" the same key, independent of the current culture.
        var value = unit.ToLowerInvariant();
        return value == "%" ? CssUnits.Percent : value;
    }

    /// <summary>
    /// Checks, whether the given (normalized) unit is known.
    /// </summary>
    /// <param name="unit">The normalized unit to check.</param>
    /// <returns>True if the unit is known, otherwise false.</returns>
    public static Boolean IsKnown(String unit) => CssUnits.Units.ContainsKey(unit);

    /// <summary>
    /// Gets the category a normalized unit belongs to.
    /// </summary>
    /// <param name="unit">The normalized unit to check.</param>
    /// <returns>The category of the unit.</returns>
    public static CssNumericBaseType? GetBaseType(String unit) => Units[unit].BaseType;

    /// <summary>
    /// Converts a value to its canonical unit of the System Units family.
    /// </summary>
    /// <param name="unit">The normalized unit of the value.</param>
    /// <param name="value">The value, updated to the canonical unit.</param>
    /// <returns>The canonical unit.</returns>
    public static String ToCanonical(String unit, ref Double value)
    {
        // Throws KeyNotFoundException for an unknown unit; callers pass units already checked by
        // IsKnown.
        var info = Units[unit];

        // E.g. 2in becomes 192px (2 × 96), 500ms becomes 0.5s; relative units come back unchanged.
        if (info.Canonical is not null)
        {
            value *= info.Factor;
            return info.Canonical;
        }

        return unit;
    }

    /// <summary>
    /// Tries to convert a value between two normalized units of the same
    /// base type.
    /// </summary>
    /// <param name="value">The value to convert.</param>
    /// <param name="from">The normalized original unit.</param>
    /// <param name="to">The normalized target unit.</param>
    /// <param name="result">The converted value.</param>
    /// <returns>True on success, otherwise false.</returns>
    public static Boolean TryConvert(Double value, String from, String to, out Double result)
    {
        result = value;

        // Equal units succeed even for relative or unknown units, which have no canonical entry.
        if (from == to)
        {
            return true;
        }

        // Both units must share a non-null canonical unit, so em to px, or px to deg, fail.
        if (Units.TryGetValue(from, out var a) &&
            Units.TryGetValue(to, out var b) &&
            a.Canonical is not null &&
            a.Canonical == b.Canonical)
        {
            // The value goes to the canonical unit and then back out, e.g. 1in to cm: 1 × 96 / (96
            // / 2.54) = 2.54.
            result = value * a.Factor / b.Factor;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Serializes a value and its normalized unit.
    /// </summary>
    /// <param name="value">The value of the value.</param>
    /// <param name="unit">The normalized unit of the value.</param>
    /// <returns>The serialization.</returns>
    public static String Serialize(Double value, String unit)
    {
        var text = FormatValue.CssStringify(value);

        // Number carries no suffix and Percent is written as "%"; every other unit is appended as
        // stored, in lower case.
        return unit switch
        {
            CssUnits.Number => text,
            CssUnits.Percent => text + "%",
            _ => text + unit,
        };
    }
}
