namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// A document, the root of a DOM tree.
/// </summary>
[DomName("Document")]
public interface IDocument : INode
{
    /// <summary>
    /// Creates a text node with the given data.
    /// </summary>
    /// <param name="data">The text of the node.</param>
    /// <returns>The new text node.</returns>
    [DomName("createTextNode")]
    IText CreateTextNode(String data);
}
