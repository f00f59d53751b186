namespace AngleSharp.Io.Reporting
{
    using System;

    /// <summary>
    /// Combines a report sink with an optional filter.
    /// </summary>
    public sealed class ReportSinkRegistration
    {
        /// <summary>
        /// Creates a new registration.
        /// </summary>
        /// <param name="sink">The report sink.</param>
        /// <param name="filter">The filter for the reports.</param>
        public ReportSinkRegistration(IReportSink sink, ReportFilter filter = null)
        {
            // A sink is required. A null filter means every flushed report goes to this sink.
            Sink = sink ?? throw new ArgumentNullException(nameof(sink));
            Filter = filter;
        }

        /// <summary>
        /// Gets the report sink.
        /// </summary>
        public IReportSink Sink { get; }

        /// <summary>
        /// Gets the optional filter for the reports.
        /// </summary>
        public ReportFilter Filter { get; }
    }
}
