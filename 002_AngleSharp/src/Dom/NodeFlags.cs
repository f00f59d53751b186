namespace AngleSharp.Dom;

using System;

/// <summary>
/// Properties of a node that the tree construction reads.
/// </summary>
[Flags]
public enum NodeFlags
{
    /// <summary>
    /// No flags.
    /// </summary>
    None = 0,
    /// <summary>
    /// The element is in the special category of the HTML parser.
    /// </summary>
    Special = 1,
    /// <summary>
    /// The element bounds the scope of the HTML parser's element scopes.
    /// </summary>
    Scoped = 2,
    /// <summary>
    /// The element is an HTML integration point inside SVG or MathML.
    /// </summary>
    HtmlTip = 4,
    /// <summary>
    /// The element is in the SVG namespace.
    /// </summary>
    SvgMember = 8,
}
