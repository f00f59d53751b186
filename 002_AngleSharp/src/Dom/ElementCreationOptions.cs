namespace AngleSharp.Dom
{
    using AngleSharp.Attributes;
    using System;

    /// <summary>
    /// Options for the creation of an element.
    /// </summary>
    [DomName("ElementCreationOptions")]
    public sealed class ElementCreationOptions
    {
        /// <summary>
        /// Gets or sets the name of the customized built-in element.
        /// </summary>
        [DomName("is")]
        public String? Is { get; set; }
    }
}
