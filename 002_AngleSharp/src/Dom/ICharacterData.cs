namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// A node that holds text.
/// </summary>
[DomName("CharacterData")]
public interface ICharacterData : INode, IChildNode, INonDocumentTypeChildNode
{
    /// <summary>
    /// Gets or sets the address of the resource.
    /// </summary>
    [DomName("data")]
    String Data { get; set; }

    /// <summary>
    /// Gets the number of entries.
    /// </summary>
    [DomName("length")]
    Int32 Length { get; }

    /// <summary>
    /// Returns the given part of the data.
    /// </summary>
    [DomName("substringData")]
    String Substring(Int32 offset, Int32 count);

    /// <summary>
    /// Appends the value to the data.
    /// </summary>
    [DomName("appendData")]
    void Append(String value);

    /// <summary>
    /// Inserts the value at the given offset.
    /// </summary>
    [DomName("insertData")]
    void Insert(Int32 offset, String value);

    /// <summary>
    /// Removes the given part of the data.
    /// </summary>
    [DomName("deleteData")]
    void Delete(Int32 offset, Int32 count);

    /// <summary>
    /// Replaces the given part of the data by the value.
    /// </summary>
    [DomName("replaceData")]
    void Replace(Int32 offset, Int32 count, String value);
}
