namespace AngleSharp.Io.Reporting
{
    using AngleSharp.Attributes;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A report body which can be serialized as a JSON object.
    /// </summary>
    [DomName("ReportBody")]
    public abstract class ReportBody
    {
        /// <summary>
        /// Returns the report body as a dictionary.
        /// </summary>
        public abstract IReadOnlyDictionary<String, Object?> ToDictionary();

        /// <summary>
        /// Serializes the body as a JSON object.
        /// </summary>
        [DomName("toJSON")]
        public String ToJson() => ReportJson.Serialize(ToDictionary());
    }
}
