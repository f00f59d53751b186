namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// A list of style sheets.
/// </summary>
[DomName("StyleSheetList")]
public interface IStyleSheetList
{
    /// <summary>
    /// Gets the style sheet at the given index.
    /// </summary>
    [DomName("item")]
    IStyleSheet? this[Int32 index] { get; }

    /// <summary>
    /// Gets the number of entries.
    /// </summary>
    [DomName("length")]
    Int32 Length { get; }
}
