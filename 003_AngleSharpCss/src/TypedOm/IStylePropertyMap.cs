namespace AngleSharp.Css.TypedOm;

using AngleSharp.Attributes;
using System;
using System.Collections.Generic;

/// <summary>
/// A read-only map from property names to their Typed OM values.
/// </summary>
[DomName("StylePropertyMapReadOnly")]
public interface IStylePropertyMapReadOnly : IEnumerable<KeyValuePair<String, IReadOnlyList<CssStyleValue>>>
{
    /// <summary>
    /// Gets the number of properties in the map.
    /// </summary>
    [DomName("size")]
    Int32 Size { get; }

    /// <summary>
    /// Gets the first value of the property, or null.
    /// </summary>
    [DomName("get")]
    CssStyleValue? Get(String property);

    /// <summary>
    /// Gets all values of the property.
    /// </summary>
    [DomName("getAll")]
    IReadOnlyList<CssStyleValue> GetAll(String property);

    /// <summary>
    /// Gets whether the map holds the property.
    /// </summary>
    [DomName("has")]
    Boolean Has(String property);
}

/// <summary>
/// A map from property names to their Typed OM values that writes through to its declaration.
/// </summary>
[DomName("StylePropertyMap")]
public interface IStylePropertyMap : IStylePropertyMapReadOnly
{
    /// <summary>
    /// Replaces the values of the property.
    /// </summary>
    [DomName("set")]
    void Set(String property, params CssStyleValue[] values);

    /// <summary>
    /// Replaces the value of the property by the given text.
    /// </summary>
    void Set(String property, String value);

    /// <summary>
    /// Appends values to a list-valued property.
    /// </summary>
    [DomName("append")]
    void Append(String property, params CssStyleValue[] values);

    /// <summary>
    /// Appends the given text to a list-valued property.
    /// </summary>
    void Append(String property, String value);

    /// <summary>
    /// Removes the property.
    /// </summary>
    [DomName("delete")]
    void Delete(String property);

    /// <summary>
    /// Removes all properties.
    /// </summary>
    [DomName("clear")]
    void Clear();
}
