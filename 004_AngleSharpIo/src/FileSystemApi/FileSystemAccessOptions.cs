namespace AngleSharp.Io.FileSystemApi;

using System;

/// <summary>
/// Settings of the File System Access API, handed in among the services of a browsing context.
/// </summary>
public sealed class FileSystemAccessOptions
{
    /// <summary>
    /// Gets or sets whether the pickers are refused to documents that are no secure context;
    /// only false turns the check off.
    /// </summary>
    public Boolean? RequireSecureContext { get; set; }
}
