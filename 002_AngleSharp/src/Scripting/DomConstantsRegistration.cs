namespace AngleSharp.Scripting;

using System;

/// <summary>
/// The constants collection registration. This collection is given a name
/// and contains groups of constants, not interfaces.
/// </summary>
public abstract class DomConstantsRegistration
{
    /// <summary>
    /// Adds a constant (named value).
    /// </summary>
    /// <param name="name">The name of the constant.</param>
    /// <param name="value">The value of the constant.</param>
    /// <returns>The registration.</returns>
    public abstract DomConstantsRegistration Constant(String name, Double value);
}
