namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// An ordered list of name-value pairs in the application/x-www-form-urlencoded format, as a
/// query string holds them. The one a Url gives keeps the Url's query in step: each change of
/// the list rewrites the query, and setting the Url's query replaces the list.
/// </summary>
[DomName("URLSearchParams")]
public sealed class UrlSearchParams
{
    readonly List<KeyValuePair<String, String>> _pairs = new();
    readonly Url? _url;

    /// <summary>
    /// Creates an empty list.
    /// </summary>
    [DomConstructor]
    public UrlSearchParams()
    {
    }

    /// <summary>
    /// Creates the list from a query string; a leading "?" is skipped.
    /// </summary>
    /// <param name="init">The query string, e.g. "?a=1&amp;b=x+y".</param>
    [DomConstructor]
    public UrlSearchParams(String? init)
    {
        Reset(init is not null && init.StartsWith('?') ? init[1..] : init);
    }

    internal UrlSearchParams(Url url)
    {
        _url = url;
        Reset(url.Query);
    }

    /// <summary>
    /// Adds a pair at the end.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="value">The value.</param>
    [DomName("append")]
    public void Append(String? name, String? value)
    {
        _pairs.Add(new(name ?? String.Empty, value ?? String.Empty));
        Update();
    }

    /// <summary>
    /// Removes all pairs with the name.
    /// </summary>
    /// <param name="name">The name.</param>
    [DomName("delete")]
    public void Delete(String? name)
    {
        _pairs.RemoveAll(pair => pair.Key == (name ?? String.Empty));
        Update();
    }

    /// <summary>
    /// Gets the value of the first pair with the name.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns>The value, or null if there is no such pair.</returns>
    [DomName("get")]
    public String? Get(String? name)
    {
        var index = _pairs.FindIndex(pair => pair.Key == (name ?? String.Empty));
        return index < 0 ? null : _pairs[index].Value;
    }

    /// <summary>
    /// Gets the values of all pairs with the name, in their order.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns>The values.</returns>
    [DomName("getAll")]
    public String[] GetAll(String? name) =>
        [.. _pairs.Where(pair => pair.Key == (name ?? String.Empty)).Select(pair => pair.Value)];

    /// <summary>
    /// Checks whether a pair has the name.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns>True if there is such a pair.</returns>
    [DomName("has")]
    public Boolean Has(String? name) => _pairs.Exists(pair => pair.Key == (name ?? String.Empty));

    /// <summary>
    /// Sets the value of the first pair with the name and removes the other pairs with it, or
    /// appends a pair if there is none.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="value">The value.</param>
    [DomName("set")]
    public void Set(String? name, String? value)
    {
        name ??= String.Empty;
        var index = _pairs.FindIndex(pair => pair.Key == name);

        if (index < 0)
        {
            _pairs.Add(new(name, value ?? String.Empty));
        }
        else
        {
            _pairs[index] = new(name, value ?? String.Empty);
            RemoveLaterPairs(index, name);
        }

        Update();
    }

    /// <summary>
    /// Sorts the pairs by name, comparing UTF-16 code units; pairs with the same name keep
    /// their order.
    /// </summary>
    [DomName("sort")]
    public void Sort()
    {
        var sorted = _pairs.OrderBy(pair => pair.Key, StringComparer.Ordinal).ToList();
        _pairs.Clear();
        _pairs.AddRange(sorted);
        Update();
    }

    /// <summary>
    /// Gets the pairs as [name, value] arrays, taken at the time of the call.
    /// </summary>
    /// <returns>The pairs in their order.</returns>
    [DomName("entries")]
    public IEnumerable<String[]> Entries() => [.. _pairs.Select(pair => new[] { pair.Key, pair.Value })];

    /// <summary>
    /// Gets the names, taken at the time of the call.
    /// </summary>
    /// <returns>The names in their order, repeated names included.</returns>
    [DomName("keys")]
    public IEnumerable<String> Keys() => [.. _pairs.Select(pair => pair.Key)];

    /// <summary>
    /// Gets the values, taken at the time of the call.
    /// </summary>
    /// <returns>The values in their order.</returns>
    [DomName("values")]
    public IEnumerable<String> Values() => [.. _pairs.Select(pair => pair.Value)];

    /// <summary>
    /// Calls the callback with (value, name, this list) for each pair. The list is read live,
    /// so pairs the callback appends are visited too.
    /// </summary>
    /// <param name="callback">The callback; nothing happens for null.</param>
    [DomName("forEach")]
    public void ForEach(Action<String, String, UrlSearchParams>? callback)
    {
        for (var i = 0; callback is not null && i < _pairs.Count; i++)
        {
            callback(_pairs[i].Value, _pairs[i].Key, this);
        }
    }

    /// <summary>
    /// Serializes the pairs as application/x-www-form-urlencoded text: UTF-8, space as "+",
    /// and only alphanumerics and *-._ left as they are.
    /// </summary>
    /// <returns>The text, without a leading "?".</returns>
    [DomName("toString")]
    public override String ToString()
    {
        var sb = new StringBuilder();

        foreach (var pair in _pairs)
        {
            if (sb.Length > 0)
            {
                sb.Append('&');
            }

            Encode(sb, pair.Key);
            sb.Append('=');
            Encode(sb, pair.Value);
        }

        return sb.ToString();
    }

    /// <summary>
    /// Replaces the list by the pairs of the query (without "?"); null or empty clears it.
    /// Used when the owning Url's query is set.
    /// </summary>
    internal void Reset(String? query)
    {
        _pairs.Clear();

        foreach (var sequence in (query ?? String.Empty).Split('&'))
        {
            if (sequence.Length > 0)
            {
                var equals = sequence.IndexOf('=');
                var name = equals < 0 ? sequence : sequence[..equals];
                var value = equals < 0 ? String.Empty : sequence[(equals + 1)..];
                _pairs.Add(new(Decode(name), Decode(value)));
            }
        }
    }

    void RemoveLaterPairs(Int32 index, String name)
    {
        for (var i = _pairs.Count - 1; i > index; i--)
        {
            if (_pairs[i].Key == name)
            {
                _pairs.RemoveAt(i);
            }
        }
    }

    void Update() => _url?.SetQueryFromParams(ToString());

    static void Encode(StringBuilder sb, String value)
    {
        foreach (var b in Encoding.UTF8.GetBytes(value))
        {
            if (b == ' ')
            {
                sb.Append('+');
            }
            else if (Char.IsAsciiLetterOrDigit((Char)b) || b is (Byte)'*' or (Byte)'-' or (Byte)'.' or (Byte)'_')
            {
                sb.Append((Char)b);
            }
            else
            {
                sb.Append('%').Append(b.ToString("X2"));
            }
        }
    }

    /// <summary>
    /// Turns "+" into a space and %XX into its byte, then reads the bytes as UTF-8 (bad
    /// sequences become U+FFFD). A "%" without two hex digits stays as it is.
    /// </summary>
    static String Decode(String value)
    {
        var bytes = Encoding.UTF8.GetBytes(value.Replace('+', ' '));
        var result = new List<Byte>(bytes.Length);

        for (var i = 0; i < bytes.Length; i++)
        {
            if (bytes[i] == '%' && i + 2 < bytes.Length && Char.IsAsciiHexDigit((Char)bytes[i + 1]) && Char.IsAsciiHexDigit((Char)bytes[i + 2]))
            {
                result.Add(Convert.ToByte(Encoding.ASCII.GetString(bytes, i + 1, 2), 16));
                i += 2;
            }
            else
            {
                result.Add(bytes[i]);
            }
        }

        return Encoding.UTF8.GetString([.. result]);
    }
}
