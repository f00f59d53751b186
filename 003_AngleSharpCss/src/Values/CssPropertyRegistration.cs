namespace AngleSharp.Css.Values;

using AngleSharp.Css.Dom;
using System;

/// <summary>
/// A property registration as defined by CSS Houdini's <c>@property</c> at
/// rule and the <c>CSS.registerProperty()</c> method.
/// </summary>
/// <remarks>
/// <para>
/// https://drafts.css-houdini.org/css-properties-values-api-1/#dom-propertydefinition.
/// </para>
/// </remarks>
sealed class CssPropertyRegistration : ICssPropertyRegistration
{
    /// <summary>
    /// Creates a new registration.
    /// </summary>
    /// <param name="name">
    /// The custom property name (including its leading dashes).
    /// </param>
    /// <param name="syntax">
    /// The parsed value definition syntax.
    /// </param>
    /// <param name="inherits">
    /// Whether custom properties are inherited.
    /// </param>
    /// <param name="initialValue">
    /// The computationally independent initial value, or <c>null</c>.
    /// </param>
    /// <param name="origin">
    /// Where the registration comes from.
    /// </param>
    public CssPropertyRegistration(
        String name,
        CssPropertySyntax syntax,
        Boolean inherits,
        ICssValue? initialValue,
        CssPropertyRegistrationOrigin origin = CssPropertyRegistrationOrigin.Rule)
    {
        // No validation happens here; Create is the path that rejects an initial value that is not
        // computationally independent, or a non-universal syntax without one.
        Name = name;
        Syntax = syntax;
        Inherits = inherits;
        InitialValue = initialValue;
        Origin = origin;
    }

    /// <summary>
    /// Creates a registration. Instead of throwing it returns <c>null</c>
    /// for values that may not be used as INITIAL-VALUE, or syntax
    /// definitions that are not universal without an initial value.
    /// </summary>
    /// <param name="name">
    /// The custom property name.
    /// </param>
    /// <param name="syntax">
    /// The parsed value definition syntax.
    /// </param>
    /// <param name="inherits">
    /// Whether custom properties are inherited.
    /// </param>
    /// <param name="initialText">
    /// The textual representation of the initial value.
    /// </param>
    /// <param name="origin">
    /// Where the registration comes from.
    /// </param>
    public static CssPropertyRegistration? Create(
        String name,
        CssPropertySyntax syntax,
        Boolean inherits,
        String? initialText,
        CssPropertyRegistrationOrigin origin = CssPropertyRegistrationOrigin.Rule)
    {
        // Stays null when no initial text is given, which only a universal syntax may accept.
        ICssValue?
        initial = null;

        if (initialText is not null)
        {
            // For a syntax other than the universal one, this check runs before matching, and a
            // failure rejects the whole registration rather than just dropping the initial value.
            if (!syntax.IsUniversal && !CssPropertySyntax.IsComputationallyIndependent(initialText))
            {
                return null;
            }

            // Text that does not fit the syntax also leaves this null, so the check below rejects
            // it unless the syntax is universal.
            initial = syntax.Match(new CssAnyValue(initialText, declared: true));
        }

        // A single test covers both a missing initial value and an initial text the syntax
        // refused.
        if (initial is null && !syntax.IsUniversal)
        {
            return null;
        }

        return new CssPropertyRegistration(name, syntax, inherits, initial, origin);
    }

    /// <summary>
    /// Checks if the given name matches the minimum name requirement.
    /// </summary>
    /// <param name="name">
    /// The name to check.
    /// </param>
    /// <returns>
    /// True if the name is a valid custom property name.
    /// </returns>
    public static Boolean IsCustomPropertyName(String? name) =>
        name is not null &&
        name.Length > 2 &&
        name.StartsWith("--", StringComparison.Ordinal);

    /// <summary>
    /// Gets the custom property name (including its leading dashes).
    /// </summary>
    public String Name { get; }

    /// <summary>
    /// Gets the parsed value definition syntax.
    /// </summary>
    public CssPropertySyntax Syntax { get; }

    /// <summary>
    /// Gets if custom properties are inherited.
    /// </summary>
    public Boolean Inherits { get; }

    /// <summary>
    /// Gets the computationally independent initial value, or null.
    /// </summary>
    public ICssValue? InitialValue { get; }

    /// <summary>
    /// Gets where the registration comes from.
    /// </summary>
    public CssPropertyRegistrationOrigin Origin { get; }

    /// <summary>
    /// Gets the syntax definition string.
    /// </summary>
    String ICssPropertyRegistration.Syntax => Syntax.Text;

    /// <summary>
    /// Gets the textual representation of the initial value, or null.
    /// </summary>
    String? ICssPropertyRegistration.InitialValue => InitialValue?.CssText;

    /// <summary>
    /// Gets the computed representation of the initial value, or null.
    /// </summary>
    ICssValue? ICssPropertyRegistration.RawInitialValue => InitialValue;

    /// <summary>
    /// Gets if the syntax is universal.
    /// </summary>
    public Boolean IsUniversal => Syntax.IsUniversal;

    /// <summary>
    /// Gets if the syntax is a list definition.
    /// </summary>
    public Boolean IsList => Syntax.ListSeparator is not null;

    /// <summary>
    /// Matches the given syntax-correct string to a value.
    /// </summary>
    /// <param name="cssText">
    /// The input text.
    /// </param>
    /// <returns>
    /// The value, if it fits, and null otherwise.
    /// </returns>
    public ICssValue? Match(String cssText)
    {
        // Nullable annotations are not enforced at runtime, so a null from a caller is rejected
        // explicitly.
        if (cssText is null)
        {
            throw new ArgumentNullException(nameof(cssText));
        }

        // https://drafts.css-houdini.org/css-properties-values-api-1/#dom-propertydefinition-syntax
        if (!IsUniversal && CssPropertySyntax.HasReferences(cssText))
        {
            // Text with references cannot be checked against a typed syntax before substitution,
            // so it is reported as not fitting.
            return null;
        }

        // Returns null when the text does not fit the syntax.
        return Syntax.Match(new CssAnyValue(cssText, declared: true));
    }

    /// <summary>
    /// Matches a declared raw value against the syntax. Returns null for a
    /// universal syntax, for values that are not raw values and for values
    /// containing references.
    /// </summary>
    /// <param name="value">
    /// The declared value to check.
    /// </param>
    /// <returns>
    /// The matching value, if any, and null otherwise.
    /// </returns>
    internal ICssValue? MatchDeclared(ICssValue value)
    {
        // Null covers three different cases (a universal syntax, a value that is not a
        // CssAnyValue, and text with references), and callers cannot tell them apart from the
        // result.
        if (IsUniversal ||
            value is not CssAnyValue ||
            CssPropertySyntax.HasReferences(value.CssText))
        {
            return null;
        }

        return Syntax.Match(value);
    }
}
