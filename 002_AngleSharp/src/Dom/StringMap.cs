namespace AngleSharp.Dom;

using AngleSharp.Text;
using System;
using System.Linq;
using System.Text;

/// <summary>
/// The data attributes of an element, named without the data- prefix and in camel case: the
/// attribute data-foo-bar is the entry fooBar.
/// </summary>
sealed class StringMap : IStringMap
{
    private const String Prefix = "data-";

    private readonly Element _element;

    /// <summary>
    /// Creates the map of the element's data attributes.
    /// </summary>
    public StringMap(Element element)
    {
        _element = element;
    }

    /// <summary>
    /// Gets the value of the entry, if any; sets the attribute of the entry, and null removes
    /// it. A name with a hyphen before an ASCII lowercase letter is a syntax error.
    /// </summary>
    /// <param name="name">The name of the entry.</param>
    public String? this[String name]
    {
        get => _element.AttributeList.FirstOrDefault(m => m.NamespaceUri is null && m.LocalName.StartsWith(Prefix, StringComparison.Ordinal) &&
            !m.LocalName.Any(Char.IsAsciiLetterUpper) && ToEntryName(m.LocalName).Is(name))?.Value;
        set
        {
            for (var i = 0; i + 1 < name.Length; i++)
            {
                if (name[i] == '-' && Char.IsAsciiLetterLower(name[i + 1]))
                {
                    throw new DomException(DomError.Syntax);
                }
            }

            var attributeName = new StringBuilder(Prefix);

            foreach (var c in name)
            {
                if (Char.IsAsciiLetterUpper(c))
                {
                    attributeName.Append('-').Append((Char)(c + 32));
                }
                else
                {
                    attributeName.Append(c);
                }
            }

            if (value is null)
            {
                _element.RemoveAttribute(attributeName.ToString());
            }
            else
            {
                _element.SetAttribute(attributeName.ToString(), value);
            }
        }
    }

    /// <summary>
    /// Drops the prefix, and turns each hyphen before an ASCII lowercase letter into the
    /// uppercase letter.
    /// </summary>
    private static String ToEntryName(String attributeName)
    {
        var name = new StringBuilder();

        for (var i = Prefix.Length; i < attributeName.Length; i++)
        {
            if (attributeName[i] == '-' && i + 1 < attributeName.Length && Char.IsAsciiLetterLower(attributeName[i + 1]))
            {
                name.Append((Char)(attributeName[++i] - 32));
            }
            else
            {
                name.Append(attributeName[i]);
            }
        }

        return name.ToString();
    }
}
