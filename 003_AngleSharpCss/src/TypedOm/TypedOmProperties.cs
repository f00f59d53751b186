/*
 * Turns a property name and value text into a parsed CssProperty, throwing ArgumentException for
 * unsupported names or rejected values. Names starting with "--" are custom and keep their case,
 * while others are lowercased. Parse normalizes the name, takes declaration info from the context
 * or a shared default factory, parses the text, then checks it against an optional custom-property
 * registration. GetRegistration finds registrations only for custom names, in the registry of the
 * context's active document.
 */
namespace AngleSharp.Css.TypedOm;

using AngleSharp;
using AngleSharp.Css;
using AngleSharp.Css.Dom;
using AngleSharp.Css.Values;
using AngleSharp.Dom;
using AngleSharp.Text;
using System;

internal static class TypedOmProperties
{
    static readonly DefaultDeclarationFactory DefaultFactory = new DefaultDeclarationFactory();

    #region Methods

    public static Boolean IsCustom(String name)
    {
        return name.StartsWith("--", StringComparison.Ordinal);
    }

    public static String Normalize(String name)
    {
        if (name is null)
        {
            throw new ArgumentNullException(nameof(name));
        }

        return IsCustom(name) ? name : name.ToLowerFast();
    }

    public static DeclarationInfo GetInfo(IBrowsingContext context, String name)
    {
        var info = context is not null
            ? context.GetDeclarationInfo(name)
            : DefaultFactory.Create(name);

        // Unknown flags pass only for custom names, so "--gap" is accepted while a misspelled
        // standard name throws.
        if (info is null || (info.Flags == PropertyFlags.Unknown && IsCustom(name) == false))
        {
            throw new ArgumentException($"The property '{name}' is not supported.", nameof(name));
        }

        return info;
    }

    public static CssPropertyRegistry GetRegistry(IDocument? document)
    {
        return document is null
            ? null
            : CssPropertyRegistry.ForDocument(document);
    }

    public static CssPropertyRegistration? GetRegistration(IBrowsingContext context, String name)
    {
        if (IsCustom(name) == false)
        {
            return null;
        }

        // A null context or no active document yields null, which later skips the registration
        // check.
        return GetRegistry(context?.Active)?.Get(name);
    }

    public static CssProperty Parse(IBrowsingContext context, String name, String text, CssPropertyRegistration registration = null)
    {
        name = Normalize(name);
        var info = GetInfo(context, name);
        var property = new CssProperty(name, info.Converter, flags: info.Flags)
        {
            Value = text,
        };

        // A null RawValue means the converter rejected the text.
        if (property.RawValue is null || MatchesRegistration(registration, property.RawValue) == false)
        {
            throw new ArgumentException($"The value '{text}' is not valid for the property '{name}'.", nameof(text));
        }

        return property;
    }

    private static Boolean MatchesRegistration(CssPropertyRegistration? registration, ICssValue value)
    {
        // A universal registration, special values, CSS-wide keywords and texts with references
        // skip the syntax check; any other value passes only if Syntax.Match returns non-null.
        return registration is null
            || registration.IsUniversal
            || value is ICssSpecialValue
            || CssPropertySyntax.IsCssWideKeyword(value.CssText.Trim())
            || CssPropertySyntax.HasReferences(value.CssText)
            || registration.Syntax.Match(value) is not null;
    }

    #endregion
}
