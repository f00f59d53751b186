namespace AngleSharp.Css.TypedOm;

using AngleSharp.Attributes;
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// A value consisting of a single number with an attached unit.
/// </summary>
[DomName("CSSUnitValue")]
public sealed class CssUnitValue : CssNumericValue
{
    private readonly String _unit;

    /// <summary>
    /// Creates a new unit value.
    /// </summary>
    /// <param name="value">The value of the value.</param>
    /// <param name="unit">The unit of the value.</param>
    [DomConstructor]
    public CssUnitValue(Double value, String unit)
        : base(CssUnitValue.CreateType(unit))
    {
        Value = value;
        _unit = CssUnits.Normalize(unit);
    }

    /// <summary>
    /// Runs before the base constructor, so an unknown unit throws ArgumentException before the
    /// object exists.
    /// </summary>
    private static CssNumericType CreateType(String unit)
    {
        var normalized = CssUnits.Normalize(unit);

        if (!CssUnits.IsKnown(normalized))
        {
            throw new ArgumentException($"The unit '{unit}' is unknown.", nameof(unit));
        }

        return CssNumericType.ForUnit(normalized);
    }

    /// <summary>
    /// Gets the value of the value.
    /// </summary>
    [DomName("value")]
    public Double Value
    {
        get;
        set;
    }

    /// <summary>
    /// Gets the unit of the value.
    /// </summary>
    [DomName("unit")]
    public String Unit => _unit;

    internal override void Serialize(StringBuilder sb, Boolean nested, Boolean parenless)
    {
        sb.Append(CssUnits.Serialize(Value, _unit));
    }

    /// <summary>
    /// Exact comparison of unit and value without converting, so 1in and 96px are not equal here.
    /// </summary>
    internal override Boolean IsEqualTo(CssNumericValue other) =>
        other is CssUnitValue u && u._unit == _unit && u.Value.Equals(Value);

    /// <summary>
    /// Sum values are kept in canonical units, so compatible units can be combined, e.g. 1in is
    /// stored as 96px.
    /// </summary>
    internal override List<CssSumValueItem> ToSumValue()
    {
        var value = Value;
        var unit = CssUnits.ToCanonical(_unit, ref value);
        return [CssSumValueItem.Create(value, unit)];
    }
}
