namespace AngleSharp.Io.Dom
{
    using AngleSharp.Attributes;
    using System;

    /// <summary>
    /// The write parameters.
    /// </summary>
    [DomName("WriteParams")]
    public sealed class WriteParams
    {
        /// <summary>
        /// Gets or sets the operation that should be applied.
        /// </summary>
        [DomName("type")]
        public WriteCommandType Type { get; set; }

        /// <summary>
        /// Gets or sets the optionally requested new size.
        /// </summary>
        [DomName("size")]
        public Double? Size { get; set; }

        /// <summary>
        /// Gets or sets the optionally requested position.
        /// </summary>
        [DomName("position")]
        public Double? Position { get; set; }

        /// <summary>
        /// Gets or sets the optionally requested data.
        /// </summary>
        [DomName("data")]
        public Object Data { get; set; }
    }
}
