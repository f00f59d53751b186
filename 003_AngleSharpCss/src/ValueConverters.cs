namespace AngleSharp.Css;

using AngleSharp.Css.Converters;
using AngleSharp.Css.Values;
using AngleSharp.Text;
using System;

/// <summary>
/// The converters of the CSS value types.
/// </summary>
public static class ValueConverters
{
    /// <summary>&lt;length&gt;</summary>
    public static readonly IValueConverter LengthConverter = new PendingConverter("length");
    /// <summary>&lt;number&gt;</summary>
    public static readonly IValueConverter NumberConverter = new PendingConverter("number");
    /// <summary>&lt;percentage&gt;</summary>
    public static readonly IValueConverter PercentConverter = new PendingConverter("percentage");
    /// <summary>&lt;length-percentage&gt;</summary>
    public static readonly IValueConverter LengthOrPercentConverter = new PendingConverter("length-percentage");
    /// <summary>&lt;color&gt; with currentcolor</summary>
    public static readonly IValueConverter CurrentColorConverter = new PendingConverter("color");
    /// <summary>&lt;url&gt;</summary>
    public static readonly IValueConverter UrlConverter = new PendingConverter("url");
    /// <summary>&lt;gradient&gt;</summary>
    public static readonly IValueConverter GradientConverter = new PendingConverter("gradient");
    /// <summary>&lt;integer&gt;</summary>
    public static readonly IValueConverter IntegerConverter = new PendingConverter("integer");
    /// <summary>&lt;time&gt;</summary>
    public static readonly IValueConverter TimeConverter = new PendingConverter("time");
    /// <summary>&lt;resolution&gt;</summary>
    public static readonly IValueConverter ResolutionConverter = new PendingConverter("resolution");
    /// <summary>&lt;transform-function&gt;</summary>
    public static readonly IValueConverter TransformConverter = new PendingConverter("transform-function");
    /// <summary>&lt;string&gt;</summary>
    public static readonly IValueConverter StringConverter = new PendingConverter("string");

    /// <summary>
    /// Tries the converters in order; the first value read wins.
    /// </summary>
    public static IValueConverter Or(params IValueConverter[] converters) => new ClassValueConverter<ICssValue>(source =>
    {
        var start = source.Index;

        foreach (var converter in converters)
        {
            var value = converter.Convert(source);

            if (value is not null)
            {
                return value;
            }

            source.BackTo(start);
        }

        return null;
    });

    /// <summary>
    /// Not written yet: the value types are parsed with the declaration model, which has not
    /// been brought into the build.
    /// </summary>
    private sealed class PendingConverter(String type) : IValueConverter
    {
        public ICssValue? Convert(StringSource source) =>
            throw new NotSupportedException($"Values of the type <{type}> are not parsed yet.");
    }
}
