namespace AngleSharp.Css.TypedOm;

using AngleSharp.Attributes;
using AngleSharp.Text;
using System;

/// <summary>
/// A reference to a custom property by its name with an optional fallback.
/// </summary>
[DomName("CSSVariableReferenceValue")]
public sealed class CssVariableReferenceValue
{
    private String _variable;

    /// <summary>
    /// Creates a new variable reference.
    /// </summary>
    /// <param name="variable">The name of the custom property.</param>
    /// <param name="fallback">The value to use if the property is invalid.</param>
    [DomConstructor]
    public CssVariableReferenceValue(String variable, CssUnparsedValue? fallback = null)
    {
        _variable = CssVariableReferenceValue.Validate(variable);
        Fallback = fallback;
    }

    /// <summary>
    /// Gets or sets the name of the custom property.
    /// </summary>
    [DomName("variable")]
    public String Variable
    {
        get => _variable;
        set => _variable = CssVariableReferenceValue.Validate(value);
    }

    /// <summary>
    /// Gets the value to use as fallback.
    /// </summary>
    [DomName("fallback")]
    public CssUnparsedValue? Fallback
    {
        get;
    }

    /// <summary>
    /// Converts the reference to its text representation.
    /// </summary>
    public override String ToString() => Fallback is null
        ? $"var({_variable})"
        : $"var({_variable},{Fallback})";

    /// <summary>
    /// Only the "--" prefix is checked, so "--" alone is accepted here, unlike in FromText.
    /// </summary>
    private static String Validate(String variable)
    {
        if (variable is null || !variable.StartsWith("--", StringComparison.Ordinal))
        {
            throw new ArgumentException("The name of a custom property has to start with '--'.", nameof(variable));
        }

        return variable;
    }
}
