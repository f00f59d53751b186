namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;
using System.Collections.Generic;

/// <summary>
/// A list of strings.
/// </summary>
[DomName("DOMStringList")]
public interface IStringList : IEnumerable<String>
{
    /// <summary>
    /// Gets the string at the given index.
    /// </summary>
    [DomName("item")]
    String? this[Int32 index] { get; }

    /// <summary>
    /// Gets the number of entries.
    /// </summary>
    [DomName("length")]
    Int32 Length { get; }

    /// <summary>
    /// Checks if the list contains the string.
    /// </summary>
    [DomName("contains")]
    Boolean Contains(String entry);
}
