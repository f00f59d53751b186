namespace AngleSharp.Io.Dom
{
    using AngleSharp.Attributes;
    using System;

    /// <summary>
    /// Represents the additional parameters used for creating
    /// an index.
    /// </summary>
    [DomName("IDBIndexParameters")]
    public sealed class IdbIndexParameters
    {
        /// <summary>
        /// Gets or sets the decision about the index's uniqueness.
        /// </summary>
        [DomName("unique")]
        public Boolean? Unique
        {
            // Null means the option was not given.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the option that specifies if the key path is an array
        /// and a key should be created for each entry.
        /// </summary>
        [DomName("multiEntry")]
        public Boolean? MultiEntry
        {
            get;
            set;
        }
    }
}
