namespace AngleSharp.Scripting;

using System;

/// <summary>
/// The enum literals registration. This is not applicable to all language
/// bindings or plainly not desired to have respectively.
/// </summary>
public abstract class DomLiteralsRegistration<TEnum>
    where TEnum : struct, Enum
{
    /// <summary>
    /// Exposes the given literal for the corresponding enum value.
    /// </summary>
    /// <param name="value">The value of the literal.</param>
    /// <param name="literal">The name of the literal.</param>
    /// <returns>The registration.</returns>
    public abstract DomLiteralsRegistration<TEnum> Literal(TEnum value, String literal);
}
