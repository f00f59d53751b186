namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;
using System.Collections.Generic;

/// <summary>
/// A live list of elements.
/// </summary>
[DomName("HTMLCollection")]
public interface IHtmlCollection<T> : IReadOnlyList<T>
    where T : IElement
{
    /// <summary>
    /// Gets the number of entries.
    /// </summary>
    [DomName("length")]
    Int32 Length { get; }

    /// <summary>
    /// Gets the element with the given id or name.
    /// </summary>
    [DomName("namedItem")]
    T? this[String id] { get; }
}
