namespace AngleSharp.Io.Reporting
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A simple arbitrary property carrier for new feature report bodies.
    /// </summary>
    public sealed class GenericReportBody : ReportBody
    {
        private readonly Dictionary<String, Object?> _members;

        /// <summary>
        /// Creates a body from a stable set of key/value pairs.
        /// </summary>
        public GenericReportBody(IEnumerable<KeyValuePair<String, Object?>>? members)
        {
            // Later duplicates of a key overwrite earlier ones; a null sequence yields an empty
            // body.
            _members = new Dictionary<String, Object?>(StringComparer.Ordinal);

            foreach (var member in members ?? Array.Empty<KeyValuePair<String, Object?>>())
            {
                _members[member.Key] = member.Value;
            }
        }

        /// <inheritdoc />
        public override IReadOnlyDictionary<String, Object?> ToDictionary() => _members;
    }
}
