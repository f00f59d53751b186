/*
 * Stores one named operation with its arguments and renders it as call-like text such as moveTo(1,
 * 2), so recorded drawing can be compared as plain strings.
 */
namespace AngleSharp.Css.Painting;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// One assertable operation captured by the recording renderer.
/// </summary>
public sealed class PaintCommand
{
    #region ctor

    internal PaintCommand(String name, params Object[] arguments)
    {
        Name = name;
        Arguments = arguments;
    }

    #endregion

    #region Properties

    public String Name { get; }

    public IReadOnlyList<Object> Arguments { get; }

    #endregion

    #region Methods

    public override String ToString() =>
        $"{Name}({String.Join(", ", Arguments.Select(Format))})";

    /// <summary>
    /// Doubles, alone or in arrays, use round-trip format in the invariant culture, so the text is
    /// exact and does not depend on the locale. Strings are quoted, and enum names are quoted and
    /// lowercased.
    /// </summary>
    private static String Format(Object argument) => argument switch {
        Double value => value.ToString("R", CultureInfo.InvariantCulture),
        String value => $"\"{value}\"",
        Boolean value => value ? "true" : "false",
        Double[] value => $"[{String.Join(", ", value.Select(m => m.ToString("R", CultureInfo.InvariantCulture)))}]",
        Enum value => $"\"{value.ToString().ToLowerInvariant()}\"",
        null => "null",
        _ => argument.ToString() ?? String.Empty,
    };

    #endregion
}
