namespace AngleSharp.Css.RenderTree;

using AngleSharp.Css.Dom;
using AngleSharp.Dom;

/// <summary>
/// An element as a renderer laid it out, with the computed style it used. The renderer, a host
/// program, creates it.
/// </summary>
/// <param name="element">The element.</param>
/// <param name="computedStyle">The computed style of the element.</param>
public sealed class ElementRenderNode(IElement element, ICssStyleDeclaration computedStyle)
{
    /// <summary>Gets the element.</summary>
    public IElement Ref => element;

    /// <summary>Gets the computed style of the element.</summary>
    public ICssStyleDeclaration ComputedStyle => computedStyle;
}
