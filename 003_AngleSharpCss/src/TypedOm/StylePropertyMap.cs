/*
 * Writable style map that turns typed or string values into text, parses that text for the
 * property, and stores the result in the wrapped declaration. Set and Append both validate the
 * name and go through Update, which joins the texts with the property's list separator, prepends
 * any existing value when appending, parses, and rejects several values for a property that is not
 * list-valued. Delete and Clear act on the declaration directly. The base is built unsorted, so
 * enumeration follows declaration order.
 */
namespace AngleSharp.Css.TypedOm;

using AngleSharp.Css.Dom;
using AngleSharp.Css.Values;
using AngleSharp.Text;
using System;
using System.Linq;

/// <summary>
/// The writable map of the properties and their values to a style
/// declaration.
/// </summary>
internal sealed class StylePropertyMap : StylePropertyMapReadOnly, IStylePropertyMap
{
    public StylePropertyMap(ICssStyleDeclaration declaration, AngleSharp.IBrowsingContext context,
        AngleSharp.Dom.IDocument? document = null)
        : base(declaration, context, sorted: false, document)
    {
    }

    public void Set(String property, params CssStyleValue[] values)
    {
        var name = Validate(property);
        // Each typed value is converted to its text before Update joins and parses the texts.
        Update(name, GetTexts(name, values), append: false);
    }

    public void Set(String property, String value)
    {
        var name = Validate(property);
        // The string is passed as a single text, so it is parsed as one value even if it contains
        // commas.
        Update(name, [value ?? throw new ArgumentNullException(nameof(value))], append: false);
    }

    public void Append(String property, params CssStyleValue[] values)
    {
        var name = Validate(property);
        Update(name, GetTexts(name, values), append: true);
    }

    public void Append(String property, String value)
    {
        var name = Validate(property);
        Update(name, [value ?? throw new ArgumentNullException(nameof(value))], append: true);
    }

    public void Delete(String property)
    {
        var name = Validate(property);
        Declaration.RemoveProperty(name);
    }

    public void Clear()
    {
        // Resetting the CSS text removes every property at once.
        Declaration.CssText = String.Empty;
    }

    private static String[] GetTexts(String name, CssStyleValue[] values)
    {
        if (values is null)
        {
            throw new ArgumentNullException(nameof(values));
        }

        return values.Select(value =>
        {
            if (value is null)
            {
                throw new ArgumentNullException(nameof(values));
            }

            // An unsupported value keeps the name it was read for and can be written back only to
            // that same property.
            if (value is CssUnsupportedValue unsupported &&
                unsupported.Property != name)
            {
                throw new ArgumentException(
                    $"The value was obtained for '{unsupported.Property}' and cannot be used for '{name}'.",
                    nameof(values));
            }

            return value.ToString()!;
        }).ToArray();
    }

    private void Update(String name, String[] texts, Boolean append)
    {
        var isCustom = TypedOmProperties.IsCustom(name);

        // An empty params array, e.g. Set("width") with no values, is rejected.
        if (texts.Length == 0)
        {
            throw new ArgumentException("At least one value is required.", nameof(texts));
        }

        var registration = isCustom ? GetRegistration(name) : null;
        // A custom property uses the separator of its registered syntax, which is null when it is
        // unregistered or its syntax has no list separator; standard properties use ", ".
        var separator = isCustom
            ? registration?.Syntax.ListSeparator
            : ", ";

        // So an unregistered custom property accepts only a single value through Set.
        if (separator is null && (append || texts.Length > 1))
        {
            throw new ArgumentException(
                $"The custom property '{name}' is not list-valued.",
                nameof(name));
        }

        var text = String.Join(separator ?? String.Empty, texts);

        if (append)
        {
            var existing = Declaration.GetPropertyValue(name);
            // E.g. an existing "a, b" with "c" appended becomes "a, b, c"; with no existing value,
            // only the new text is used.
            text = String.IsNullOrEmpty(existing) ? text : existing + separator + text;
        }

        var property = TypedOmProperties.Parse(Context, name, text, registration);

        // A standard property is checked only after parsing whether it is list-valued; a var()
        // reference among several values is rejected as well.
        if (!isCustom &&
            (append || texts.Length > 1) &&
            property.RawValue is not CssListValue<ICssValue>)
        {
            throw new ArgumentException(
                $"The property '{name}' is not list-valued.",
                nameof(name));
        }

        // Keeps the !important priority the property already had, so a write does not drop it.
        property.IsImportant = Declaration.GetPropertyPriority(name).Isi(CssKeywords.Important);

        if (Declaration is CssStyleDeclaration declaration)
        {
            // The library's own declaration receives the already parsed property, which avoids
            // parsing again; any other implementation gets the text through SetProperty.
            declaration.SetParsedProperty(property);
        }
        else
        {
            Declaration.SetProperty(name, text, property.IsImportant ? CssKeywords.Important : null);
        }
    }
}
