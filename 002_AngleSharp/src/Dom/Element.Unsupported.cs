// Stand-ins: this project holds no selector engine; these members throw NotSupportedException.
namespace AngleSharp.Dom;

using System;

public abstract partial class Element
{
    /// <summary>
    /// Would check if the element matches the selectors; always throws, as no selector engine
    /// is available.
    /// </summary>
    public Boolean Matches(String selectors) =>
        throw new NotSupportedException("No selector engine is available.");

    /// <summary>
    /// Would return the nearest inclusive ancestor that matches the selectors; always throws, as
    /// no selector engine is available.
    /// </summary>
    public IElement? Closest(String selectors) =>
        throw new NotSupportedException("No selector engine is available.");

    /// <summary>
    /// Would return the first descendant element that matches the selectors; always throws, as
    /// no selector engine is available.
    /// </summary>
    public IElement? QuerySelector(String selectors) =>
        throw new NotSupportedException("No selector engine is available.");

    /// <summary>
    /// Would return the descendant elements that match the selectors; always throws, as no
    /// selector engine is available.
    /// </summary>
    public IHtmlCollection<IElement> QuerySelectorAll(String selectors) =>
        throw new NotSupportedException("No selector engine is available.");
}
