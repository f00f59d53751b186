namespace AngleSharp.Io.Dom
{
    using AngleSharp.Attributes;
    using System;

    /// <summary>
    /// Configures the creation of a writable of a file system handle.
    /// </summary>
    [DomName("FileSystemCreateWritableOptions")]
    public sealed class FileSystemCreateWritableOptions
    {
        /// <summary>
        /// Gets or sets whether the existing data should be kept.
        /// </summary>
        [DomName("keepExistingData")]
        public Boolean KeepExistingData { get; set; }
    }
}
