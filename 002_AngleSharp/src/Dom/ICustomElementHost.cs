namespace AngleSharp.Dom;

using System;

/// <summary>
/// The side of custom elements that only a script engine knows: it reads constructors,
/// constructs elements and calls their callbacks. It is handed in through the services of the
/// browsing context.
/// </summary>
public interface ICustomElementHost
{
    /// <summary>
    /// Reads the observed attributes and the callbacks of the given constructor.
    /// </summary>
    /// <param name="document">The document whose registry defines the element.</param>
    /// <param name="constructor">The constructor given to define.</param>
    /// <returns>The description of the custom element.</returns>
    CustomElementDescription Describe(Document document, Object constructor);

    /// <summary>
    /// Runs the constructor of the definition on the element that is upgraded.
    /// </summary>
    /// <param name="element">The element to upgrade.</param>
    /// <param name="definition">The definition to construct.</param>
    /// <returns>True, if the construction succeeded.</returns>
    Boolean Construct(Element element, CustomElementDefinition definition);

    /// <summary>
    /// Calls a lifecycle callback of the element.
    /// </summary>
    /// <param name="document">The document whose registry defined the element.</param>
    /// <param name="element">The element, the this of the call.</param>
    /// <param name="callback">The callback from the description.</param>
    /// <param name="args">The arguments of the call.</param>
    void Invoke(Document document, Element element, Object callback, Object?[] args);
}
