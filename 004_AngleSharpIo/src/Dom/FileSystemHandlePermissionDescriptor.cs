namespace AngleSharp.Io.Dom
{
    using AngleSharp.Attributes;

    /// <summary>
    /// Describes the requested file system handle permission.
    /// </summary>
    [DomName("FileSystemHandlePermissionDescriptor")]
    public sealed class FileSystemHandlePermissionDescriptor
    {
        /// <summary>
        /// Gets or sets the requested permission mode.
        /// </summary>
        [DomName("mode")]
        public FileSystemPermissionMode Mode { get; set; }
    }
}
