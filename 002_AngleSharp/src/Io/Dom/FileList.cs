namespace AngleSharp.Io.Dom;

using System;
using System.Collections.Generic;

/// <summary>
/// The files of a file input.
/// </summary>
sealed class FileList(IReadOnlyList<IFile> files) : IFileList
{
    public IFile? this[Int32 index] => index >= 0 && index < files.Count ? files[index] : null;

    public Int32 Length => files.Count;
}
