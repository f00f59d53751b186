namespace AngleSharp.Io.Reporting
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Filters for reports accepted by an observer.
    /// </summary>
    public sealed class ReportFilter
    {
        /// <summary>
        /// Report types which should be accepted; accepts all if empty.
        /// </summary>
        public ISet<String> Types { get; } = new HashSet<String>(StringComparer.Ordinal);

        /// <summary>
        /// Destinations which should be accepted; accepts all if empty.
        /// </summary>
        public ISet<String> Destinations { get; } = new HashSet<String>(StringComparer.Ordinal);

        /// <summary>
        /// Creates a filter for the specified report types.
        /// </summary>
        /// <param name="types">The allowed types.</param>
        /// <returns>A new filter.</returns>
        public static ReportFilter ForTypes(params String[] types)
        {
            var filter = new ReportFilter();
            // A null array leaves the set empty, and an empty set accepts every type.
            filter.Types.UnionWith(types ?? Array.Empty<String>());
            return filter;
        }

        /// <summary>
        /// Creates a filter for the specified destinations.
        /// </summary>
        /// <param name="destinations">The allowed destinations.</param>
        /// <returns>A new filter.</returns>
        public static ReportFilter ForDestinations(params String[] destinations)
        {
            var filter = new ReportFilter();
            filter.Destinations.UnionWith(destinations ?? Array.Empty<String>());
            return filter;
        }

        /// <summary>
        /// Determines whether a report should be accepted.
        /// </summary>
        /// <param name="report">The candidate report.</param>
        /// <returns>True if the report matches the filter.</returns>
        public Boolean Matches(Report report) =>
            report != null &&
            (Types.Count == 0 || Types.Contains(report.Type)) &&
            (Destinations.Count == 0 || Destinations.Contains(report.Destination));
    }
}
