namespace AngleSharp.Dom;

using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The live collection of all elements of a document, as document.all gives it.
/// </summary>
sealed class HtmlAllCollection : IHtmlAllCollection
{
    private readonly HtmlCollection<IElement> _elements;

    /// <summary>
    /// Creates a collection over the elements that the function gives at each access.
    /// </summary>
    public HtmlAllCollection(Func<IEnumerable<IElement>> elements)
    {
        _elements = new(elements);
    }

    /// <inheritdoc />
    public Int32 Length => _elements.Length;

    /// <inheritdoc />
    public Int32 Count => _elements.Count;

    /// <inheritdoc />
    public IElement this[Int32 index] => _elements[index];

    /// <inheritdoc />
    public IElement? this[String id] => _elements[id];

    /// <inheritdoc />
    public IEnumerator<IElement> GetEnumerator() => _elements.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
