namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// A file with a name and date.
/// </summary>
[DomName("File")]
public interface IFile : IBlob
{
    /// <summary>
    /// Gets the name.
    /// </summary>
    [DomName("name")]
    String Name { get; }

    /// <summary>
    /// Gets the last modified.
    /// </summary>
    [DomName("lastModified")]
    DateTime LastModified { get; }
}
