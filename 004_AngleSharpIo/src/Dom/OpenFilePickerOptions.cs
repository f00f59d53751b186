namespace AngleSharp.Io.Dom
{
    using AngleSharp.Attributes;
    using System;

    /// <summary>
    /// Specifies a small configuration of the file picker.
    /// </summary>
    [DomName("OpenFilePickerOptions")]
    public sealed class OpenFilePickerOptions : FilePickerOptions
    {
        /// <summary>
        /// Indicates whether the user should be allowed to select multiple files.
        /// </summary>
        [DomName("multiple")]
        public Boolean Multiple { get; set; }
    }
}
