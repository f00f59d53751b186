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
    /// Sees a class selector.
    /// </summary>
    /// <param name="name">The class.</param>
    void Class(String name);

    /// <summary>
    /// Sees a compound selector.
    /// </summary>
    /// <param name="selectors">The parts, in declaration order.</param>
    void Many(IEnumerable<ISelector> selectors);
}
