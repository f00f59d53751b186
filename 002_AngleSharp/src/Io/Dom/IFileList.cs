namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// A list of files.
/// </summary>
[DomName("FileList")]
public interface IFileList
{
    /// <summary>
    /// Gets the file at the given index.
    /// </summary>
    [DomName("item")]
    IFile? this[Int32 index] { get; }

    /// <summary>
    /// Gets the number of entries.
    /// </summary>
    [DomName("length")]
    Int32 Length { get; }
}
