namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The media queries of a style sheet or element.
/// </summary>
[DomName("MediaList")]
public interface IMediaList
{
    /// <summary>
    /// Gets or sets the text of the media list.
    /// </summary>
    [DomName("mediaText")]
    String MediaText { get; set; }

    /// <summary>
    /// Gets the number of entries.
    /// </summary>
    [DomName("length")]
    Int32 Length { get; }

    /// <summary>
    /// Gets the medium at the given index.
    /// </summary>
    [DomName("item")]
    String? this[Int32 index] { get; }

    /// <summary>
    /// Appends the medium.
    /// </summary>
    [DomName("appendMedium")]
    void Add(String medium);

    /// <summary>
    /// Removes the medium.
    /// </summary>
    [DomName("deleteMedium")]
    void Remove(String medium);
}
