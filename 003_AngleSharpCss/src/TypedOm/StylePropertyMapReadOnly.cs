/*
 * Read-only view of a style declaration's properties as typed values. A lookup normalizes and
 * checks the name, reads the property text, reuses the stored parsed value when its text still
 * matches or parses afresh otherwise, and hands the result to CssStyleValueReifier with any custom
 * property registration. Text that cannot be parsed becomes a CssUnsupportedValue. The registry is
 * resolved lazily, at most once per Size, GetAll or enumeration. With sorted set, names are
 * ordered; otherwise they follow the declaration.
 */
namespace AngleSharp.Css.TypedOm;

using AngleSharp;
using AngleSharp.Css.Dom;
using AngleSharp.Css.Parser;
using AngleSharp.Css.Values;
using AngleSharp.Dom;
using AngleSharp.Text;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The read-only map of the properties and their values of a style
/// declaration.
/// </summary>
internal class StylePropertyMapReadOnly : IStylePropertyMapReadOnly
{
    private readonly ICssStyleDeclaration _declaration;
    private readonly IBrowsingContext _context;
    private readonly Boolean _sorted;

    public StylePropertyMapReadOnly(ICssStyleDeclaration declaration, IBrowsingContext? context, Boolean sorted,
        IDocument? document = null)
    {
        _declaration = declaration;
        // Without an explicit context, the declaration's own context is used when it is a
        // CssStyleDeclaration.
        _context = context ?? (declaration as CssStyleDeclaration)?.Context!;
        _sorted = sorted;
        // When set, this document takes precedence in GetRegistry over the one reached through the
        // declaration.
        Document = document;
    }

    protected ICssStyleDeclaration Declaration => _declaration;

    protected IBrowsingContext Context => _context;

    /// <summary>
    /// Gets the document used to look up registered custom properties.
    /// </summary>
    internal IDocument? Document
    {
        get;
        set;
    }

    /// <summary>
    /// Gets the number of properties with at least one value.
    /// </summary>
    public Int32 Size
    {
        get
        {
            // Lazy makes the registry lookup happen only once and only when a custom property is
            // reached; Size parses every property to count those with values.
            var registry = new Lazy<CssPropertyRegistry?>(GetRegistry);
            return GetNames().Count(name => GetAllCore(name, registry).Count > 0);
        }
    }

    public CssStyleValue? Get(String property)
    {
        var values = GetAll(property);
        return values.Count > 0 ? values[0] : null;
    }

    public IReadOnlyList<CssStyleValue> GetAll(String property)
    {
        var name = Validate(property);
        return GetAllCore(name, new Lazy<CssPropertyRegistry?>(GetRegistry));
    }

    public Boolean Has(String property)
    {
        var name = Validate(property);
        // Checks only for non-empty text without parsing, so unparsable text still counts as
        // present.
        return !String.IsNullOrEmpty(_declaration.GetPropertyValue(name));
    }

    public IEnumerator<KeyValuePair<String, IReadOnlyList<CssStyleValue>>> GetEnumerator()
    {
        var registry = new Lazy<CssPropertyRegistry?>(GetRegistry);

        foreach (var name in GetNames())
        {
            var values = GetAllCore(name, registry);

            if (values.Count > 0)
            {
                yield return new KeyValuePair<String, IReadOnlyList<CssStyleValue>>(name, values);
            }
        }
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    protected String Validate(String property)
    {
        var name = TypedOmProperties.Normalize(property);
        // The result is discarded; the call is made for the check it performs on the name.
        TypedOmProperties.GetInfo(_context, name);
        return name;
    }

    protected CssPropertyRegistration? GetRegistration(String name)
    {
        if (!TypedOmProperties.IsCustom(name))
        {
            return null;
        }

        return GetRegistry()?.Get(name);
    }

    private CssPropertyRegistry? GetRegistry()
    {
        // Looks first at the explicit document, then at the owner of the stylesheet's owner node,
        // then at the context's active document.
        var document = Document
            ?? _declaration.Parent?.Owner?.OwnerNode?.Owner
            ?? _context?.Active;

        return TypedOmProperties.GetRegistry(document);
    }

    private IReadOnlyList<CssStyleValue> GetAllCore(String name, Lazy<CssPropertyRegistry?> registry)
    {
        var text = _declaration.GetPropertyValue(name);

        if (String.IsNullOrEmpty(text))
        {
            // Empty text yields an empty list, which is how Size and enumeration skip unset
            // properties.
            return [];
        }

        var property = _declaration.GetProperty(name);
        // The stored parsed value is reused only when its serialization equals the declaration
        // text; when they differ, the text is parsed afresh.
        var raw = property is not null && property.RawValue is not null && property.Value == text
            ? property.RawValue
            : TryParse(name, text);

        // Reading Value triggers the registry lookup, which happens only for custom properties.
        var registration = TypedOmProperties.IsCustom(name) ? registry.Value?.Get(name) : null;

        if (raw is null)
        {
            // Text that failed to parse is wrapped with its property name, which StylePropertyMap
            // checks before writing it back.
            return [new CssUnsupportedValue(name, text)];
        }

        return CssStyleValueReifier.ReifyAll(name, raw, registration);
    }

    private ICssValue? TryParse(String name, String text)
    {
        try
        {
            // An ArgumentException from parsing is turned into null, which leads to an unsupported
            // value instead of a failure.
            return TypedOmProperties.Parse(_context, name, text, registration: null).RawValue;
        }
        catch (ArgumentException)
        {
            return null;
        }
    }

    private List<String> GetNames()
    {
        // A name may appear more than once in the declaration, so duplicates are removed, compared
        // ordinally.
        var names = _declaration.Select(m => m.Name).Distinct(StringComparer.Ordinal).ToList();

        if (_sorted)
        {
            names.Sort((a, b) =>
            {
                // false sorts before true, so standard properties come first and custom ones last,
                // each group ordinal; e.g. "--a", "width", "color" become "color", "width", "--a".
                var order = TypedOmProperties.IsCustom(a).CompareTo(TypedOmProperties.IsCustom(b));
                return order == 0 ? String.CompareOrdinal(a, b) : order;
            });
        }

        return names;
    }
}
