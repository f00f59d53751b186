namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using System;
using System.IO;

/// <summary>
/// Immutable raw data.
/// </summary>
[DomName("Blob")]
public interface IBlob : IDisposable
{
    /// <summary>
    /// Gets the size.
    /// </summary>
    [DomName("size")]
    Int32 Length { get; }

    /// <summary>
    /// Gets the type.
    /// </summary>
    [DomName("type")]
    String Type { get; }

    /// <summary>
    /// Gets the is closed flag.
    /// </summary>
    [DomName("isClosed")]
    Boolean IsClosed { get; }

    /// <summary>
    /// Gets the stream of the data.
    /// </summary>
    Stream Body { get; }

    /// <summary>
    /// Returns a blob with the given range of the data.
    /// </summary>
    [DomName("slice")]
    IBlob Slice(Int32 start = 0, Int32 end = Int32.MaxValue, String? contentType = null);

    /// <summary>
    /// Releases the data.
    /// </summary>
    [DomName("close")]
    void Close();
}
