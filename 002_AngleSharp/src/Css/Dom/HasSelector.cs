namespace AngleSharp.Css.Dom;

using System;

/// <summary>
/// Knowledge about the :has() pseudo-class.
/// </summary>
static class HasSelector
{
    /// <summary>
    /// Checks whether the selector contains a :has() pseudo-class. This core has no :has()
    /// selector yet, so none does.
    /// </summary>
    /// <param name="selector">The selector to check.</param>
    /// <returns>False.</returns>
    public static Boolean IsContainedIn(ISelector selector) => false;
}
