namespace AngleSharp.Css.TypedOm;

using System;

/// <summary>
/// A value of a property for which no dedicated typed value is available.
/// </summary>
internal sealed class CssUnsupportedValue : CssStyleValue
{
    /// <summary>
    /// Records the property the text was read from, so the value cannot be written to a different
    /// property.
    /// </summary>
    private readonly String _property;
    private readonly String _text;

    public CssUnsupportedValue(String property, String text)
    {
        _property = property;
        _text = text;
    }

    public String Property => _property;

    public override String ToString() => _text;
}
