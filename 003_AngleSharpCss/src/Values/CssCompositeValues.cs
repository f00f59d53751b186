namespace AngleSharp.Css.Values;

using System;
using System.Linq;

/// <summary>
/// A comma-separated list of values.
/// </summary>
/// <typeparam name="T">The type of the items.</typeparam>
/// <param name="items">The items.</param>
public sealed class CssListValue<T>(T[] items) : ICssValue
    where T : ICssValue
{
    /// <summary>
    /// Gets the items.
    /// </summary>
    public T[] Items => items;

    /// <inheritdoc />
    public String CssText => String.Join(", ", items.Select(m => m.CssText));
}

/// <summary>
/// Values that follow each other, by default separated by spaces.
/// </summary>
/// <param name="items">The items.</param>
/// <param name="separator">The text between two items.</param>
public sealed class CssTupleValue(ICssValue[] items, String separator = " ") : ICssValue
{
    /// <summary>
    /// Gets the items.
    /// </summary>
    public ICssValue[] Items => items;

    /// <summary>
    /// Gets the number of items.
    /// </summary>
    public Int32 Count => items.Length;

    /// <summary>
    /// Gets the text between two items.
    /// </summary>
    public String Separator => separator;

    /// <inheritdoc />
    public String CssText => String.Join(separator, items.Select(m => m.CssText));
}

/// <summary>
/// A value kept as its text: the value of a custom property, or a declared text that is
/// matched against a syntax later.
/// </summary>
/// <param name="text">The text.</param>
/// <param name="declared">Whether the text was declared rather than computed.</param>
public sealed class CssAnyValue(String text, Boolean declared = false) : ICssValue
{
    /// <summary>
    /// Gets whether the text was declared rather than computed.
    /// </summary>
    public Boolean IsDeclared => declared;

    /// <inheritdoc />
    public String CssText => text;
}

/// <summary>
/// A value holding var(), env() or attr() references, substituted later.
/// </summary>
/// <param name="text">The text.</param>
public sealed class CssReferenceValue(String text) : ICssValue
{
    /// <inheritdoc />
    public String CssText => text;
}

/// <summary>
/// A value that became invalid at computed-value time.
/// </summary>
/// <param name="text">The text.</param>
public sealed class CssInvalidValue(String text) : ICssValue
{
    /// <inheritdoc />
    public String CssText => text;
}

/// <summary>
/// An identifier.
/// </summary>
/// <param name="identifier">The identifier.</param>
public sealed class CssIdentifierValue(String identifier) : ICssPrimitiveValue
{
    /// <inheritdoc />
    public String CssText => identifier;
}

/// <summary>
/// A position of two coordinates.
/// </summary>
/// <param name="x">The horizontal coordinate.</param>
/// <param name="y">The vertical coordinate.</param>
public sealed class CssPoint2D(ICssValue x, ICssValue y) : ICssValue
{
    /// <summary>
    /// Gets the horizontal coordinate.
    /// </summary>
    public ICssValue X => x;

    /// <summary>
    /// Gets the vertical coordinate.
    /// </summary>
    public ICssValue Y => y;

    /// <inheritdoc />
    public String CssText => $"{x.CssText} {y.CssText}";
}
