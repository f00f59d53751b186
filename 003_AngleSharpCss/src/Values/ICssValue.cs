namespace AngleSharp.Css.Values;

using System;
using System.Collections.Generic;

/// <summary>
/// A value of the CSS value model, as the parsers build it.
/// </summary>
public interface ICssValue
{
    /// <summary>
    /// Gets the serialized value.
    /// </summary>
    String CssText { get; }
}

/// <summary>
/// A value of one token, such as a number, a dimension or a keyword.
/// </summary>
public interface ICssPrimitiveValue : ICssValue
{
}

/// <summary>
/// A number with a unit.
/// </summary>
public interface ICssMetricValue : ICssPrimitiveValue
{
    /// <summary>
    /// Gets the number.
    /// </summary>
    Double Value { get; }

    /// <summary>
    /// Gets the unit as written, empty for a plain number.
    /// </summary>
    String UnitString { get; }
}

/// <summary>
/// A CSS-wide keyword such as initial, inherit or unset.
/// </summary>
public interface ICssSpecialValue : ICssValue
{
}

/// <summary>
/// An image value: a url, a gradient, an image-set or a paint().
/// </summary>
public interface ICssImageValue : ICssValue
{
}

/// <summary>
/// A value made of several values, such as a list or a tuple.
/// </summary>
public interface ICssMultipleValue : ICssValue, IEnumerable<ICssValue>
{
}

/// <summary>
/// A function value with its arguments.
/// </summary>
public interface ICssFunctionValue : ICssValue
{
    /// <summary>
    /// Gets the arguments.
    /// </summary>
    ICssValue[] Arguments { get; }
}

/// <summary>
/// One function of a transform list.
/// </summary>
public interface ICssTransformFunctionValue : ICssValue
{
}

/// <summary>
/// The box that relative transform values are resolved against.
/// </summary>
public interface IRenderDimensions
{
}
