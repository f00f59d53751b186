namespace AngleSharp.Css.Values;

using System;
using System.Linq;

/// <summary>
/// The units of a <see cref="CssLengthValue"/>.
/// </summary>
public enum CssLengthType
{
    /// <summary>
    /// A plain number without a unit.
    /// </summary>
    Number,
    /// <summary>
    /// A percentage.
    /// </summary>
    Percent,
    /// <summary>
    /// A unitless zero taken as a length.
    /// </summary>
    Zero,
}

/// <summary>
/// A plain number or a percentage.
/// </summary>
public readonly struct CssLengthValue : ICssMetricValue
{
    /// <summary>
    /// Creates a length.
    /// </summary>
    /// <param name="value">The number.</param>
    /// <param name="unit">The unit.</param>
    public CssLengthValue(Double value, CssLengthType unit)
    {
        Value = value;
        Type = unit;
    }

    /// <inheritdoc />
    public Double Value { get; }

    /// <summary>
    /// Gets the unit.
    /// </summary>
    public CssLengthType Type { get; }

    /// <inheritdoc />
    public String UnitString => Type == CssLengthType.Percent ? "%" : String.Empty;

    /// <inheritdoc />
    public String CssText => FormatValue.CssStringify(Value) + UnitString;
}

/// <summary>
/// A number with a unit (lengths, angles, times, frequencies, resolutions, flex), keeping the
/// unit as written.
/// </summary>
/// <param name="value">The number.</param>
/// <param name="unit">The unit.</param>
public sealed class CssMetricValue(Double value, String unit) : ICssMetricValue
{
    /// <inheritdoc />
    public Double Value => value;

    /// <inheritdoc />
    public String UnitString => unit;

    /// <inheritdoc />
    public String CssText => FormatValue.CssStringify(value) + unit;
}

/// <summary>
/// A calc() function around an expression.
/// </summary>
/// <param name="expression">The expression.</param>
public sealed class CssCalcValue(ICssValue expression) : ICssValue
{
    /// <summary>
    /// Gets the expression.
    /// </summary>
    public ICssValue Expression => expression;

    /// <inheritdoc />
    public String CssText => $"calc({expression.CssText})";
}

/// <summary>
/// A min(), max() or clamp() function with its arguments.
/// </summary>
/// <param name="name">The name of the function.</param>
/// <param name="arguments">The arguments.</param>
public sealed class CssMathValue(String name, ICssValue[] arguments) : ICssValue
{
    /// <summary>
    /// Gets the name of the function.
    /// </summary>
    public String Name => name;

    /// <summary>
    /// Gets the arguments.
    /// </summary>
    public ICssValue[] Arguments => arguments;

    /// <inheritdoc />
    public String CssText => $"{name}({String.Join(", ", arguments.Select(m => m.CssText))})";
}

/// <summary>
/// A binary expression of calc().
/// </summary>
/// <param name="left">The left operand.</param>
/// <param name="right">The right operand.</param>
/// <param name="op">The operator.</param>
public abstract class CssCalcBinaryExpression(ICssValue left, ICssValue right, String op) : ICssValue
{
    /// <summary>
    /// Gets the left operand.
    /// </summary>
    public ICssValue Left => left;

    /// <summary>
    /// Gets the right operand.
    /// </summary>
    public ICssValue Right => right;

    /// <inheritdoc />
    public String CssText => $"{left.CssText} {op} {right.CssText}";
}

/// <summary>
/// An addition in calc().
/// </summary>
public sealed class CssCalcAddExpression(ICssValue left, ICssValue right) : CssCalcBinaryExpression(left, right, "+");

/// <summary>
/// A subtraction in calc().
/// </summary>
public sealed class CssCalcSubExpression(ICssValue left, ICssValue right) : CssCalcBinaryExpression(left, right, "-");

/// <summary>
/// A multiplication in calc().
/// </summary>
public sealed class CssCalcMulExpression(ICssValue left, ICssValue right) : CssCalcBinaryExpression(left, right, "*");

/// <summary>
/// A division in calc().
/// </summary>
public sealed class CssCalcDivExpression(ICssValue left, ICssValue right) : CssCalcBinaryExpression(left, right, "/");

/// <summary>
/// A parenthesized expression in calc().
/// </summary>
/// <param name="value">The inner expression.</param>
public sealed class CssCalcBracketExpression(ICssValue value) : ICssValue
{
    /// <summary>
    /// Gets the inner expression.
    /// </summary>
    public ICssValue Value => value;

    /// <inheritdoc />
    public String CssText => $"({value.CssText})";
}
