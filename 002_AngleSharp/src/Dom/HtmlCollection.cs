namespace AngleSharp.Dom;

using AngleSharp.Text;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A live list of elements: every access asks the source again, so it follows the tree.
/// </summary>
/// <typeparam name="T">The type of the elements.</typeparam>
public class HtmlCollection<T> : IHtmlCollection<T>
    where T : class, IElement
{
    private readonly Func<IEnumerable<T>> _elements;

    /// <summary>
    /// Creates a collection over the elements that the function gives at each access.
    /// </summary>
    /// <param name="elements">Gives the current elements in tree order.</param>
    public HtmlCollection(Func<IEnumerable<T>> elements)
    {
        _elements = elements;
    }

    /// <summary>
    /// Gets the number of elements.
    /// </summary>
    public Int32 Length => _elements().Count();

    /// <summary>
    /// Gets the number of elements.
    /// </summary>
    public Int32 Count => Length;

    /// <summary>
    /// Gets the element at the index, or null if outside the collection.
    /// </summary>
    /// <param name="index">The zero-based index.</param>
    public T this[Int32 index] => (index < 0 ? null : _elements().ElementAtOrDefault(index))!;

    /// <summary>
    /// Gets the first element whose id, or for HTML elements whose name attribute, is the key.
    /// </summary>
    /// <param name="id">The id or name.</param>
    public T? this[String id] => id.Length == 0 ? null : _elements().FirstOrDefault(m =>
        m.GetAttribute("id").Is(id) || (m.NamespaceUri.Is(NamespaceNames.HtmlUri) && m.GetAttribute("name").Is(id)));

    /// <inheritdoc />
    public IEnumerator<T> GetEnumerator() => _elements().ToList().GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
