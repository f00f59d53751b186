namespace AngleSharp.Css.Values;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A comma-separated list of values.
/// </summary>
/// <typeparam name="T">The type of the items.</typeparam>
/// <param name="items">The items.</param>
public sealed class CssListValue<T>(T[] items) : ICssMultipleValue
    where T : ICssValue
{
    /// <summary>
    /// Gets the items.
    /// </summary>
    public T[] Items => items;

    /// <inheritdoc />
    public String CssText => String.Join(", ", items.Select(m => m.CssText));

    /// <inheritdoc />
    public IEnumerator<ICssValue> GetEnumerator() => items.Cast<ICssValue>().GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

/// <summary>
/// Values that follow each other, by default separated by spaces.
/// </summary>
/// <param name="items">The items.</param>
/// <param name="separator">The text between two items.</param>
public sealed class CssTupleValue(ICssValue[] items, String separator = " ") : ICssMultipleValue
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

    /// <inheritdoc />
    public IEnumerator<ICssValue> GetEnumerator() => ((IEnumerable<ICssValue>)items).GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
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

/// <summary>
/// A paint() image: the name of a paint definition and the arguments, each kept as its text.
/// </summary>
/// <param name="painterName">The name of the paint definition.</param>
/// <param name="arguments">The arguments.</param>
public sealed class CssPaintValue(String painterName, ICssValue[] arguments) : ICssImageValue, ICssFunctionValue
{
    /// <summary>
    /// Gets the name of the paint definition.
    /// </summary>
    public String PainterName => painterName;

    /// <inheritdoc />
    public ICssValue[] Arguments => arguments;

    /// <inheritdoc />
    public String CssText => $"paint({String.Join(", ", arguments.Select(m => m.CssText).Prepend(painterName))})";
}

/// <summary>
/// A shadow of box-shadow or text-shadow.
/// </summary>
public sealed class CssShadowValue(Boolean inset, ICssValue? offsetX, ICssValue? offsetY, ICssValue? blurRadius, ICssValue? spreadRadius, ICssValue? color) : ICssValue
{
    /// <summary>Gets whether the shadow is inset.</summary>
    public Boolean IsInset => inset;

    /// <summary>Gets the horizontal offset.</summary>
    public ICssValue? OffsetX => offsetX;

    /// <summary>Gets the vertical offset.</summary>
    public ICssValue? OffsetY => offsetY;

    /// <summary>Gets the blur radius.</summary>
    public ICssValue? BlurRadius => blurRadius;

    /// <summary>Gets the spread radius.</summary>
    public ICssValue? SpreadRadius => spreadRadius;

    /// <summary>Gets the colour.</summary>
    public ICssValue? Color => color;

    /// <inheritdoc />
    public String CssText => String.Join(" ", new[] { inset ? "inset" : null, offsetX?.CssText, offsetY?.CssText, blurRadius?.CssText, spreadRadius?.CssText, color?.CssText }.OfType<String>());
}

/// <summary>
/// The radii of border-radius: four horizontal ones, then four vertical ones.
/// </summary>
/// <param name="values">The horizontal radii, then the vertical ones.</param>
public sealed class CssRadiusValue(ICssValue[] values) : ICssMultipleValue
{
    /// <inheritdoc />
    public String CssText
    {
        get
        {
            var horizontal = Shorten(values.Take(4));
            var vertical = Shorten(values.Skip(4));
            return horizontal == vertical ? horizontal : $"{horizontal} / {vertical}";
        }
    }

    /// <inheritdoc />
    public IEnumerator<ICssValue> GetEnumerator() => ((IEnumerable<ICssValue>)values).GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    // Drops the radii that repeat their opposite corner, as the shortest form is written.
    private static String Shorten(IEnumerable<ICssValue> corners)
    {
        var texts = corners.Select(m => m.CssText).ToList();

        for (var i = 3; i > 0 && texts[i] == texts[i == 1 ? 0 : i - 2]; i--)
        {
            texts.RemoveAt(i);
        }

        return String.Join(" ", texts);
    }
}

/// <summary>
/// A rect() shape of clip.
/// </summary>
public sealed class CssShapeValue(ICssValue? top, ICssValue? right, ICssValue? bottom, ICssValue? left) : ICssValue
{
    /// <summary>Gets the top edge.</summary>
    public ICssValue? Top => top;

    /// <summary>Gets the right edge.</summary>
    public ICssValue? Right => right;

    /// <summary>Gets the bottom edge.</summary>
    public ICssValue? Bottom => bottom;

    /// <summary>Gets the left edge.</summary>
    public ICssValue? Left => left;

    /// <inheritdoc />
    public String CssText => $"rect({String.Join(", ", new[] { top, right, bottom, left }.Select(m => m?.CssText ?? "auto"))})";
}
