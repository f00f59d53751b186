namespace AngleSharp.Css.TypedOm;

/// <summary>
/// The operator of a math value.
/// </summary>
public enum CssMathOperator
{
    /// <summary>
    /// A sum.
    /// </summary>
    Sum,
    /// <summary>
    /// A product.
    /// </summary>
    Product,
    /// <summary>
    /// A negation.
    /// </summary>
    Negate,
    /// <summary>
    /// An inversion (1/x).
    /// </summary>
    Invert,
    /// <summary>
    /// The minimum.
    /// </summary>
    Min,
    /// <summary>
    /// The maximum.
    /// </summary>
    Max,
    /// <summary>
    /// A clamp between two bounds.
    /// </summary>
    Clamp,
}

/// <summary>
/// The base types of CSS numeric types; their order indexes the exponents of a type.
/// </summary>
public enum CssNumericBaseType
{
    /// <summary>
    /// Lengths.
    /// </summary>
    Length,
    /// <summary>
    /// Angles.
    /// </summary>
    Angle,
    /// <summary>
    /// Times.
    /// </summary>
    Time,
    /// <summary>
    /// Frequencies.
    /// </summary>
    Frequency,
    /// <summary>
    /// Resolutions.
    /// </summary>
    Resolution,
    /// <summary>
    /// Flexible lengths.
    /// </summary>
    Flex,
    /// <summary>
    /// Percentages.
    /// </summary>
    Percent,
}
