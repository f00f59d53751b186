namespace AngleSharp.Css.Converters;

using AngleSharp.Css.Values;
using AngleSharp.Text;
using System;
using System.Collections.Generic;

/// <summary>
/// Reads a value of one kind from CSS text.
/// </summary>
public interface IValueConverter
{
    /// <summary>
    /// Reads a value at the position of the source.
    /// </summary>
    /// <param name="source">The text, at the start of the value.</param>
    /// <returns>The value, or null if the text holds none.</returns>
    ICssValue? Convert(StringSource source);
}

/// <summary>
/// A converter over a parse function.
/// </summary>
/// <typeparam name="T">The type of the values.</typeparam>
/// <param name="converter">The parse function.</param>
public sealed class ClassValueConverter<T>(Func<StringSource, T?> converter) : IValueConverter
    where T : class, ICssValue
{
    /// <inheritdoc />
    public ICssValue? Convert(StringSource source) => converter(source);
}

/// <summary>
/// Combines converters.
/// </summary>
public static class ValueConverterExtensions
{
    /// <summary>
    /// Reads a whole text as one value.
    /// </summary>
    /// <returns>The value, or null if the text is no value of the converter or has more after it.</returns>
    public static ICssValue? Convert(this IValueConverter converter, String value)
    {
        var source = new StringSource(value);
        source.SkipSpacesAndComments();
        var result = converter.Convert(source);
        source.SkipSpacesAndComments();
        return source.IsDone ? result : null;
    }

    /// <summary>
    /// Reads a comma-separated list of values of the converter.
    /// </summary>
    public static IValueConverter FromList(this IValueConverter converter) => new ClassValueConverter<CssListValue<ICssValue>>(source =>
    {
        var items = Repeat(converter, source, 1, Int32.MaxValue, ',');
        return items is null ? null : new CssListValue<ICssValue>(items);
    });

    /// <summary>
    /// Reads between min and max space-separated values of the converter.
    /// </summary>
    public static IValueConverter Many(this IValueConverter converter, Int32 min = 1, Int32 max = UInt16.MaxValue) => new ClassValueConverter<CssTupleValue>(source =>
    {
        var items = Repeat(converter, source, min, max, null);
        return items is null ? null : new CssTupleValue(items);
    });

    private static ICssValue[]? Repeat(IValueConverter converter, StringSource source, Int32 min, Int32 max, Char? separator)
    {
        var start = source.Index;
        var items = new List<ICssValue>();

        while (items.Count < max)
        {
            var before = source.Index;
            var item = converter.Convert(source);

            if (item is null)
            {
                source.BackTo(before);
                break;
            }

            items.Add(item);
            var end = source.Index;
            source.SkipSpacesAndComments();

            if (separator is not null)
            {
                if (source.Current != separator)
                {
                    source.BackTo(end);
                    break;
                }

                source.Next();
                source.SkipSpacesAndComments();
            }
            else if (source.IsDone || source.Index == end)
            {
                source.BackTo(end);
                break;
            }
        }

        if (items.Count < min)
        {
            source.BackTo(start);
            return null;
        }

        return items.ToArray();
    }
}
