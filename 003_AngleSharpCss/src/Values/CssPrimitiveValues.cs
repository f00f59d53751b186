namespace AngleSharp.Css.Values;

using AngleSharp.Text;
using System;

/// <summary>
/// A CSS-wide keyword: initial, inherit, unset, revert or revert-layer.
/// </summary>
/// <param name="keyword">The keyword.</param>
public sealed class CssSpecialValue(String keyword) : ICssSpecialValue
{
    /// <inheritdoc />
    public String CssText => keyword;
}

/// <summary>
/// A quoted string.
/// </summary>
/// <param name="value">The value of the string, without quotes and escapes.</param>
public sealed class CssStringValue(String value) : ICssPrimitiveValue
{
    /// <summary>Gets the value of the string.</summary>
    public String Value => value;

    /// <inheritdoc />
    public String CssText => value.CssString();
}

/// <summary>
/// A colour written as a hash or a colour function; named colours are identifiers.
/// </summary>
/// <param name="text">The colour as written.</param>
public sealed class CssColorValue(String text) : ICssValue
{
    /// <inheritdoc />
    public String CssText => text;
}

/// <summary>
/// An image given by its address.
/// </summary>
/// <param name="address">The address.</param>
public sealed class CssUrlValue(String address) : ICssImageValue
{
    /// <summary>Gets the address.</summary>
    public String Address => address;

    /// <inheritdoc />
    public String CssText => $"url({address.CssString()})";
}

/// <summary>
/// An image given by a function: a gradient or an image-set(), kept as written.
/// </summary>
/// <param name="text">The function.</param>
public sealed class CssImageFunctionValue(String text) : ICssImageValue
{
    /// <inheritdoc />
    public String CssText => text;
}
