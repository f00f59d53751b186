namespace AngleSharp.Css.Values;

using System;

/// <summary>
/// A registered custom property, by @property or CSS.registerProperty.
/// </summary>
public interface ICssPropertyRegistration
{
    /// <summary>Gets the name of the property.</summary>
    String Name { get; }

    /// <summary>Gets the syntax text.</summary>
    String Syntax { get; }

    /// <summary>Gets whether the property inherits.</summary>
    Boolean Inherits { get; }

    /// <summary>Gets the serialized initial value, if any.</summary>
    String? InitialValue { get; }

    /// <summary>Gets the parsed initial value, if any.</summary>
    ICssValue? RawInitialValue { get; }
}

/// <summary>
/// Where a property registration comes from.
/// </summary>
public enum CssPropertyRegistrationOrigin
{
    /// <summary>An @property rule.</summary>
    Rule,
    /// <summary>A call of CSS.registerProperty.</summary>
    Script,
}
