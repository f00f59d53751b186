namespace AngleSharp.Css.Dom;

using AngleSharp.Dom;
using AngleSharp.Text;
using System;
using System.Linq;

/// <summary>
/// A type selector, or the universal selector "*". HTML element names match without case.
/// </summary>
/// <param name="name">The element name, or "*".</param>
sealed class TypeSelector(String name) : ISelector
{
    public Priority Specificity => name == "*" ? Priority.Zero : Priority.OneTag;

    public String Text => name == "*" ? name : CssUtilities.Escape(name);

    public void Accept(ISelectorVisitor visitor) => visitor.Type(name);

    public Boolean Match(IElement element, IElement scope) => name == "*" ||
        String.Equals(element.LocalName, name, element.NamespaceUri.Is(NamespaceNames.HtmlUri) ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
}

/// <summary>
/// An id selector.
/// </summary>
/// <param name="id">The id.</param>
sealed class IdSelector(String id) : ISelector
{
    public Priority Specificity => new(1, 0, 0);

    public String Text => "#" + CssUtilities.Escape(id);

    public void Accept(ISelectorVisitor visitor) => visitor.Id(id);

    public Boolean Match(IElement element, IElement scope) => element.Id.Is(id);
}

/// <summary>
/// An attribute selector that compares the value: =, ~= (a word of the list), |= (the value or
/// its prefix before "-"), ^= (starts with), $= (ends with) and *= (contains).
/// </summary>
/// <param name="name">The name of the attribute.</param>
/// <param name="op">The operator.</param>
/// <param name="value">The value to compare.</param>
/// <param name="insensitive">True for the i flag.</param>
sealed class AttrMatchSelector(String name, String op, String value, Boolean insensitive) : BaseAttrSelector(name, null, insensitive), ISelector
{
    public String Text =>
        $"[{Attribute}{op}\"{value.Replace("\\", "\\\\").Replace("\"", "\\\"")}\"{(IsInsensitive ? " i" : String.Empty)}]";

    public void Accept(ISelectorVisitor visitor) => visitor.Attribute(Attribute, op, value);

    public Boolean Match(IElement element, IElement scope)
    {
        var actual = element.GetAttribute(Name);
        var comparison = IsInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;

        // Apart from = and |=, an empty value matches nothing.
        return actual is not null && op switch
        {
            "=" => actual.Equals(value, comparison),
            "|=" => actual.Equals(value, comparison) || actual.StartsWith(value + "-", comparison),
            _ when value.Length == 0 => false,
            "~=" => actual.Split((Char[]?)null, StringSplitOptions.RemoveEmptyEntries).Any(m => m.Equals(value, comparison)),
            "^=" => actual.StartsWith(value, comparison),
            "$=" => actual.EndsWith(value, comparison),
            _ => actual.Contains(value, comparison),
        };
    }
}

/// <summary>
/// A pseudo-class that an element matches by its place or state, such as :root or :first-child.
/// </summary>
/// <param name="name">The name of the pseudo-class.</param>
/// <param name="match">Tests the element within the scope.</param>
sealed class PseudoClassSelector(String name, Func<IElement, IElement, Boolean> match) : ISelector
{
    public Priority Specificity => Priority.OneClass;

    public String Text => PseudoClassNames.Separator + name;

    public void Accept(ISelectorVisitor visitor) => visitor.PseudoClass(name);

    public Boolean Match(IElement element, IElement scope) => match(element, scope);
}

/// <summary>
/// A pseudo-element selector such as ::before; only a pseudo-element of that type matches.
/// </summary>
/// <param name="name">The name of the pseudo-element.</param>
sealed class PseudoElementSelector(String name) : ISelector
{
    public Priority Specificity => Priority.OneTag;

    public String Text => PseudoClassNames.Separator + PseudoClassNames.Separator + name;

    public void Accept(ISelectorVisitor visitor) => visitor.PseudoElement(name);

    public Boolean Match(IElement element, IElement scope) =>
        element is ICssPseudoElement pseudo && pseudo.Type.Equals(Text, StringComparison.OrdinalIgnoreCase);
}

/// <summary>
/// A simple selector in front of a pseudo-element in a compound, such as p and .x in
/// p.x::before: it tests the pseudo-element's host.
/// </summary>
/// <param name="inner">The simple selector.</param>
sealed class HostSelector(ISelector inner) : ISelector
{
    public Priority Specificity => inner.Specificity;

    public String Text => inner.Text;

    public void Accept(ISelectorVisitor visitor) => inner.Accept(visitor);

    public Boolean Match(IElement element, IElement scope) => inner.Match(element is PseudoElement pseudo ? pseudo.Host : element, scope);
}
