namespace AngleSharp.Css.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// A selector that elements are matched against.
/// </summary>
public interface ISelector
{
    /// <summary>
    /// Gets the specificity of the selector.
    /// </summary>
    Priority Specificity { get; }

    /// <summary>
    /// Gets the serialized selector.
    /// </summary>
    String Text { get; }

    /// <summary>
    /// Lets the visitor see the parts of the selector.
    /// </summary>
    /// <param name="visitor">The visitor.</param>
    void Accept(ISelectorVisitor visitor);

    /// <summary>
    /// Checks whether the element matches the selector.
    /// </summary>
    /// <param name="element">The element to check.</param>
    /// <param name="scope">The scoping element.</param>
    /// <returns>True, if the element matches.</returns>
    Boolean Match(IElement element, IElement scope);
}
