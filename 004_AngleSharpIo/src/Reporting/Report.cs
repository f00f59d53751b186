namespace AngleSharp.Io.Reporting
{
    using AngleSharp.Attributes;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A report usable through the report observer APIs.
    /// </summary>
    [DomName("Report")]
    public sealed class Report
    {
        /// <summary>
        /// The report destination used when a creator does not supply one.
        /// </summary>
        public static readonly String DefaultDestination = "default";

        /// <summary>
        /// Initializes a report.
        /// </summary>
        /// <param name="type">The report type, such as deprecation.</param>
        /// <param name="url">The document URL, when relevant.</param>
        /// <param name="body">The feature-specific body.</param>
        /// <param name="destination">The optional reporting destination.</param>
        public Report(String type, String? url, ReportBody? body, String? destination = null)
        {
            // Null or empty type is rejected; type is the only required argument.
            if (String.IsNullOrEmpty(type))
            {
                throw new ArgumentException("The type of a report must not be empty.", nameof(type));
            }

            Type = type;
            Url = url ?? String.Empty;
            Body = body;
            // Null or empty destination becomes "default".
            Destination = String.IsNullOrEmpty(destination) ? DefaultDestination : destination!;
        }

        /// <summary>
        /// The type of the report.
        /// </summary>
        [DomName("type")]
        public String Type { get; }

        /// <summary>
        /// The URL of the document, when relevant.
        /// </summary>
        [DomName("url")]
        public String Url { get; }

        /// <summary>
        /// The feature-specific body.
        /// </summary>
        [DomName("body")]
        public ReportBody? Body { get; }

        /// <summary>
        /// The destination which should receive the report.
        /// </summary>
        public String Destination { get; }

        /// <summary>
        /// The URL retained from the response's Report-To header, if available.
        /// </summary>
        public String? EndpointUrl
        {
            get;
            internal set;
        }

        /// <summary>
        /// The moment the report was created.
        /// </summary>
        public DateTimeOffset Timestamp
        {
            get;
            internal set;
        }

        /// <summary>
        /// Serializes the report as a JSON object.
        /// </summary>
        [DomName("toJSON")]
        public String ToJson() => ReportJson.Serialize(ToDictionary());

        /// <summary>Serializes the report with its delivery metadata.</summary>
        public String ToDeliveryJson(DateTimeOffset now) => ReportJson.Serialize(ToDeliveryDictionary(now));

        /// <summary>
        /// The observer form omits age and user agent; those appear only in the delivery form.
        /// </summary>
        internal IReadOnlyDictionary<String, Object?> ToDictionary() => new Dictionary<String, Object?>(StringComparer.Ordinal)
        {
            ["type"] = Type,
            ["url"] = Url,
            ["body"] = Body?.ToDictionary(),
        };

        internal IReadOnlyDictionary<String, Object?> ToDeliveryDictionary(DateTimeOffset now) => new Dictionary<String, Object?>(StringComparer.Ordinal)
        {
            ["age"] = Math.Max(0L, (Int64)(now - Timestamp).TotalMilliseconds),
            ["type"] = Type,
            ["url"] = Url,
            ["user_agent"] = UserAgent ?? String.Empty,
            ["body"] = Body?.ToDictionary(),
        };

        /// <summary>
        /// The user agent which generated the report.
        /// </summary>
        public String UserAgent { get; internal set; } = String.Empty;
    }
}
