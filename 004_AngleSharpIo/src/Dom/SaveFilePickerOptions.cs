namespace AngleSharp.Io.Dom
{
    using AngleSharp.Attributes;
    using System;

    /// <summary>
    /// Specifies a small configuration of the save file picker.
    /// </summary>
    [DomName("SaveFilePickerOptions")]
    public sealed class SaveFilePickerOptions : FilePickerOptions
    {
        /// <summary>
        /// Indicates what name to use when saving the given data.
        /// </summary>
        [DomName("suggestedName")]
        public String SuggestedName { get; set; }
    }
}
