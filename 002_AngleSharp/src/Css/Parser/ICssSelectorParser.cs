namespace AngleSharp.Css.Parser;

using AngleSharp.Css.Dom;
using System;

/// <summary>
/// Parses selectors; a context hands it in as a service.
/// </summary>
public interface ICssSelectorParser
{
    /// <summary>
    /// Parses the selector text.
    /// </summary>
    /// <returns>The selector, or null if the text is no valid selector.</returns>
    ISelector? ParseSelector(String selectorText);
}
