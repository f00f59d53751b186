/*
 * Two enumerations that map to the lowercase DOM string literals: read and readwrite for the
 * permission mode, and file and directory for the handle kind.
 */
using AngleSharp.Attributes;

namespace AngleSharp.Io.Dom
{
    [DomName("FileSystemPermissionMode")]
    [DomLiterals]
    public enum FileSystemPermissionMode
    {
        [DomName("read")]
        Read,
        [DomName("readwrite")]
        ReadWrite
    }

    [DomName("FileSystemHandleKind")]
    [DomLiterals]
    public enum FileSystemHandleKind
    {
        [DomName("file")]
        File,
        [DomName("directory")]
        Directory
    }
}
