namespace AngleSharp.Io.Dom
{
    using AngleSharp.Attributes;
    using System.Collections.Generic;

    /// <summary>
    /// Represents a single type that a picker should accept.
    /// </summary>
    [DomName("FilePickerAcceptType")]
    public sealed class FilePickerAcceptType
    {
        /// <summary>
        /// Gets or sets some optional guidance of the types.
        /// </summary>
        [DomName("accept")]
        public Dictionary<string, FilePickerSuffixes> Accept { get; set; }

        /// <summary>
        /// Gets or sets a human-readable description of the types GUI.
        /// </summary>
        [DomName("description")]
        public string Description { get; set; } = string.Empty;
    }
}
