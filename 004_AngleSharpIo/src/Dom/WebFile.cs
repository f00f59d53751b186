namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// Represents access to the contents of a file.
/// </summary>
[DomName("File")]
[DomExposed("Window")]
[DomExposed("Worker")]
public class WebFile : Blob, IFile
{
    /// <summary>
    /// Creates a file from bits, name and optional properties.
    /// </summary>
    [DomConstructor]
    public WebFile(Object[] fileBits, String fileName, FilePropertyBag options = null)
        : base(fileBits, options)
    {
        // A null name becomes the empty string, so Name is never null.
        Name = fileName ?? String.Empty;
        // Milliseconds since the Unix epoch in UTC; for example, 1500 gives 1970-01-01 00:00:01.5
        // UTC. Without a value, the current UTC time is used.
        LastModified = options?.LastModified is { } milliseconds
            ? DateTime.UnixEpoch.AddMilliseconds(milliseconds)
            : DateTime.UtcNow;
    }

    /// <summary>
    /// Creates a file.
    /// </summary>
    public WebFile(Byte[] content, String name, String type = "", DateTime? lastModified = default)
        : base(content, type)
    {
        Name = name ?? String.Empty;
        // A null lastModified means now in UTC. A given value is kept as passed, including its
        // DateTimeKind.
        LastModified = lastModified ?? DateTime.UtcNow;
    }

    /// <summary>
    /// Gets the file's name.
    /// </summary>
    public String Name { get; }

    /// <summary>
    /// Gets the last modified timestamp.
    /// </summary>
    public DateTime LastModified { get; }
}

/// <summary>
/// Initializes a File object with a set of default property values.
/// </summary>
public class FilePropertyBag : BlobPropertyBag
{
    /// <summary>
    /// Gets or sets the last modified timestamp.
    /// </summary>
    [DomName("lastModified")]
    public Int64? LastModified { get; set; }
}
