namespace AngleSharp.Dom;

using AngleSharp.Text;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The tokens of an attribute's value, such as the class attribute, split at ASCII whitespace.
/// It reads the attribute each time, so it follows every change of the value.
/// </summary>
public sealed class TokenList : ITokenList, ISettableTokenList
{
    internal static readonly Char[] Whitespace = { ' ', '\t', '\n', '\f', '\r' };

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

    /// <summary>
    /// Gets the number of distinct tokens.
    /// </summary>
    public Int32 Length => GetTokens().Count;

    /// <summary>
    /// Gets the token at the index, or null if outside the list.
    /// </summary>
    /// <param name="index">The zero-based index.</param>
    public String? this[Int32 index]
    {
        get
        {
            var tokens = GetTokens();
            return index >= 0 && index < tokens.Count ? tokens[index] : null;
        }
    }

    /// <summary>
    /// Gets or sets the value of the attribute.
    /// </summary>
    public String Value
    {
        get => GetValue();
        set => SetValue(value);
    }

    /// <summary>
    /// Adds the tokens that are missing, and writes the set back.
    /// </summary>
    /// <param name="tokens">The tokens to add.</param>
    public void Add(params String[] tokens)
    {
        Validate(tokens);
        var set = GetTokens();
        set.AddRange(tokens.Where(m => !set.Contains(m)).Distinct());
        Update(set);
    }

    /// <summary>
    /// Removes the tokens, and writes the set back.
    /// </summary>
    /// <param name="tokens">The tokens to remove.</param>
    public void Remove(params String[] tokens)
    {
        Validate(tokens);
        var set = GetTokens();
        set.RemoveAll(tokens.Contains);
        Update(set);
    }

    /// <summary>
    /// Puts the new token in place of the token, if it is there.
    /// </summary>
    /// <param name="token">The token to replace.</param>
    /// <param name="newToken">The token to put in.</param>
    /// <returns>True, if the token was there.</returns>
    public Boolean ReplaceToken(String token, String newToken)
    {
        Validate(token, newToken);
        var set = GetTokens();
        var index = set.IndexOf(token);

        if (index < 0)
        {
            return false;
        }

        set[index] = newToken;

        // The new token stays only at the first of its places.
        for (var i = set.Count - 1; i >= 0; i--)
        {
            if (set[i].Is(newToken) && set.IndexOf(newToken) != i)
            {
                set.RemoveAt(i);
            }
        }

        Update(set);
        return true;
    }

    /// <summary>
    /// Removes the token if it is there, else adds it; force true only adds, false only removes.
    /// </summary>
    /// <param name="token">The token.</param>
    /// <param name="force">Null to toggle, true to add, false to remove.</param>
    /// <returns>True, if the token is there afterwards.</returns>
    public Boolean ToggleToken(String token, Boolean? force = null)
    {
        Validate(token);
        var set = GetTokens();

        if (set.Contains(token))
        {
            if (force == true)
            {
                return true;
            }

            set.Remove(token);
            Update(set);
            return false;
        }
        else if (force == false)
        {
            return false;
        }

        set.Add(token);
        Update(set);
        return true;
    }

    /// <summary>
    /// Gets the value of the attribute, empty if it is missing.
    /// </summary>
    public String GetValue() => _element.GetAttribute(_attributeName) ?? String.Empty;

    /// <summary>
    /// Sets the attribute to the value.
    /// </summary>
    /// <param name="value">The new value.</param>
    public void SetValue(String value) => _element.SetAttribute(_attributeName, value);

    /// <summary>
    /// Gets the value of the attribute.
    /// </summary>
    public override String ToString() => GetValue();

    /// <summary>
    /// The distinct tokens of the value, in their order.
    /// </summary>
    private List<String> GetTokens() =>
        GetValue().Split(Whitespace, StringSplitOptions.RemoveEmptyEntries).Distinct().ToList();

    /// <summary>
    /// Writes the set back, unless the attribute is missing and the set is empty.
    /// </summary>
    private void Update(List<String> set)
    {
        if (set.Count > 0 || _element.HasAttribute(_attributeName))
        {
            _element.SetAttribute(_attributeName, String.Join(" ", set));
        }
    }

    /// <summary>
    /// An empty token is a syntax error, one with whitespace an invalid character.
    /// </summary>
    private static void Validate(params String[] tokens)
    {
        foreach (var token in tokens)
        {
            if (token.Length == 0)
            {
                throw new DomException(DomError.Syntax);
            }
            else if (token.IndexOfAny(Whitespace) >= 0)
            {
                throw new DomException(DomError.InvalidCharacter);
            }
        }
    }
}
