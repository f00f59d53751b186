/*
 * Restricts a computed property map to a fixed list of names. Each lookup normalizes the requested
 * name, answers only if that name is listed, and then delegates to the wrapped map. Size and
 * enumeration cover only listed names that have at least one value, in list order.
 */
namespace AngleSharp.Css.Painting;

using AngleSharp.Css.TypedOm;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

internal sealed class PaintInputPropertyMap : IStylePropertyMapReadOnly
{
    private readonly IStylePropertyMapReadOnly _computed;
    private readonly String[] _names;

    public PaintInputPropertyMap(IStylePropertyMapReadOnly computed, String[] names)
    {
        _computed = computed;
        _names = names;
    }

    /// <summary>
    /// A listed but unset property does not add to the size.
    /// </summary>
    public Int32 Size => _names.Count(name => _computed.GetAll(name).Count > 0);

    public CssStyleValue Get(String property)
    {
        var name = Find(property);
        return name != null ? _computed.Get(name) : null;
    }

    public IReadOnlyList<CssStyleValue> GetAll(String property)
    {
        var name = Find(property);
        return name != null ? _computed.GetAll(name) : Array.Empty<CssStyleValue>();
    }

    public Boolean Has(String property)
    {
        var name = Find(property);
        return name != null && _computed.Has(name);
    }

    public IEnumerator<KeyValuePair<String, IReadOnlyList<CssStyleValue>>> GetEnumerator()
    {
        foreach (var name in _names)
        {
            var values = _computed.GetAll(name);
            if (values.Count > 0)
            {
                yield return new KeyValuePair<String, IReadOnlyList<CssStyleValue>>(name, values);
            }
        }
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>
    /// The request is normalized before the membership test, so the list must already hold
    /// normalized names, as PaintRegistration stores them.
    /// </summary>
    private String Find(String property)
    {
        var name = TypedOmProperties.Normalize(property);
        return Array.IndexOf(_names, name) >= 0 ? name : null;
    }
}
