namespace AngleSharp.Css.Dom;

using System;

/// <summary>
/// Knowledge about the :has() pseudo-class.
/// </summary>
static class HasSelector
{
    /// <summary>
    /// Checks whether the selector contains a :has() pseudo-class, by its text.
    /// </summary>
    /// <param name="selector">The selector to check.</param>
    /// <returns>True, if the selector contains :has().</returns>
    public static Boolean IsContainedIn(ISelector selector) => selector.Text.Contains(":has(", StringComparison.OrdinalIgnoreCase);
}
