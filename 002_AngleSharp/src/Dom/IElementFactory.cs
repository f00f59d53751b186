namespace AngleSharp.Dom;

using System;

/// <summary>
/// Creates the elements of one namespace.
/// </summary>
/// <typeparam name="TDocument">The type of the owner document.</typeparam>
/// <typeparam name="TElement">The type of the created elements.</typeparam>
public interface IElementFactory<TDocument, TElement>
{
    /// <summary>
    /// Creates an element with the given name.
    /// </summary>
    /// <param name="document">The owner document.</param>
    /// <param name="localName">The local name of the element.</param>
    /// <param name="prefix">The prefix, if any.</param>
    /// <param name="flags">The flags of the element.</param>
    /// <returns>The new element.</returns>
    TElement Create(TDocument document, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None);
}
