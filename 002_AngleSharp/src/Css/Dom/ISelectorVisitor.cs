namespace AngleSharp.Css.Dom;

using System;
using System.Collections.Generic;

/// <summary>
/// Sees the parts of a selector.
/// </summary>
public interface ISelectorVisitor
{
    /// <summary>
    /// Sees an attribute selector.
    /// </summary>
    /// <param name="name">The serialized name of the attribute.</param>
    /// <param name="op">The operator, empty for a presence test.</param>
    /// <param name="value">The value, if any.</param>
    void Attribute(String name, String op, String? value);

    /// <summary>
    /// Sees a type selector.
    /// </summary>
    /// <param name="name">The element name, or "*".</param>
    void Type(String name);

    /// <summary>
    /// Sees an id selector.
    /// </summary>
    /// <param name="value">The id.</param>
    void Id(String value);

    /// <summary>
    /// Sees a child position selector such as :nth-child(2n+1 of .a).
    /// </summary>
    /// <param name="name">The name of the pseudo-class.</param>
    /// <param name="step">The step a of an+b.</param>
    /// <param name="offset">The offset b of an+b.</param>
    /// <param name="selector">The selector the counted siblings match, if any.</param>
    void Child(String name, Int32 step, Int32 offset, ISelector? selector);

    /// <summary>
    /// Sees a class selector.
    /// </summary>
    /// <param name="name">The class.</param>
    void Class(String name);

    /// <summary>
    /// Sees a pseudo-class selector.
    /// </summary>
    /// <param name="name">The name of the pseudo-class.</param>
    void PseudoClass(String name);

    /// <summary>
    /// Sees a pseudo-element selector.
    /// </summary>
    /// <param name="name">The name of the pseudo-element.</param>
    void PseudoElement(String name);

    /// <summary>
    /// Sees a selector list.
    /// </summary>
    /// <param name="selectors">The selectors of the list.</param>
    void List(IEnumerable<ISelector> selectors);

    /// <summary>
    /// Sees a chain of compound selectors joined by combinators.
    /// </summary>
    /// <param name="selectors">The compound selectors, left to right.</param>
    /// <param name="symbols">The combinators between them.</param>
    void Combinator(IEnumerable<ISelector> selectors, IEnumerable<String> symbols);

    /// <summary>
    /// Sees a compound selector.
    /// </summary>
    /// <param name="selectors">The parts, in declaration order.</param>
    void Many(IEnumerable<ISelector> selectors);
}
