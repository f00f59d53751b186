namespace AngleSharp.Dom;

using System;

/// <summary>
/// The tokens of an attribute's value, such as the class attribute, split at ASCII whitespace.
/// It reads the attribute each time, so it follows every change of the value.
/// </summary>
public sealed class TokenList : ITokenList
{
    private static readonly Char[] Whitespace = { ' ', '\t', '\n', '\f', '\r' };

    private readonly Element _element;
    private readonly String _attributeName;

    internal TokenList(Element element, String attributeName)
    {
        _element = element;
        _attributeName = attributeName;
    }

    /// <inheritdoc />
    public Boolean Contains(String token)
    {
        var value = _element.GetAttribute(_attributeName);
        return value is not null && Array.IndexOf(value.Split(Whitespace, StringSplitOptions.RemoveEmptyEntries), token) >= 0;
    }
}
