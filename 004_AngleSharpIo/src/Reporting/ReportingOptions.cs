namespace AngleSharp.Io.Reporting
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Collects all options for the Reporting APIs.
    /// </summary>
    public sealed class ReportingOptions
    {
        /// <summary>
        /// Adapts a delivery delegate to IReportSink, so both AddSink overloads produce the same
        /// kind of registration.
        /// </summary>
        private sealed class DelegateReportSink : IReportSink
        {
            private readonly Func<IReadOnlyList<Report>, System.Threading.CancellationToken, System.Threading.Tasks.Task> _sink;

            public DelegateReportSink(Func<IReadOnlyList<Report>, System.Threading.CancellationToken, System.Threading.Tasks.Task> sink)
            {
                _sink = sink;
            }

            public System.Threading.Tasks.Task SendAsync(IReadOnlyList<Report> reports, System.Threading.CancellationToken cancel)
            {
                return _sink(reports, cancel);
            }
        }

        /// <summary>
        /// Gets or sets if network errors should be queued for reporting.
        /// </summary>
        public bool CaptureNetworkErrors { get; set; } = true;

        /// <summary>
        /// Gets or sets if HTTP response errors should be queued for reporting.
        /// </summary>
        public bool CaptureHttpErrors { get; set; } = true;

        /// <summary>
        /// Gets the Reporting API endpoints by destination name.
        /// </summary>
        public IDictionary<String, String> Endpoints { get; } = new Dictionary<String, String>(StringComparer.Ordinal);

        /// <summary>
        /// Gets or sets the destination for network-error reports.
        /// </summary>
        public String NetworkErrorDestination { get; set; } = Report.DefaultDestination;

        /// <summary>
        /// Gets or sets a filter for reports reaching the queue.
        /// </summary>
        public ReportFilter Filter { get; set; }

        /// <summary>
        /// Gets or sets an optional automatic flush interval.
        /// </summary>
        public TimeSpan? FlushInterval { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of queued reports (<c>0</c> is unbounded).
        /// </summary>
        public Int32 MaxQueueSize { get; set; } = 1000;

        /// <summary>
        /// Gets the registered report sinks.
        /// </summary>
        public IList<ReportSinkRegistration> Sinks { get; } = new List<ReportSinkRegistration>();

        /// <summary>
        /// Gets or sets the clock used for report timestamps.
        /// </summary>
        internal Func<DateTimeOffset> Clock { get; set; } = () => DateTimeOffset.UtcNow;

        /// <summary>
        /// Adds a report sink with an optional filter.
        /// </summary>
        /// <param name="sink">The report sink.</param>
        /// <param name="filter">The filter for the reports.</param>
        public ReportingOptions AddSink(IReportSink sink, ReportFilter filter = null)
        {
            // Registrations keep their insertion order, and FlushAsync delivers in that order. A
            // sink added twice receives each matching report twice.
            Sinks.Add(new ReportSinkRegistration(sink, filter));
            // Returns the same options instance so calls can be chained.
            return this;
        }

        /// <summary>
        /// Adds a report sink with an optional filter.
        /// </summary>
        /// <param name="sink">The report sink delegate.</param>
        /// <param name="filter">The filter for the reports.</param>
        public ReportingOptions AddSink(Func<IReadOnlyList<Report>, System.Threading.CancellationToken, System.Threading.Tasks.Task> sink, ReportFilter filter = null)
        {
            // The delegate is checked here because the adapter accepts null and the registration
            // only checks the adapter, not the delegate inside it.
            return AddSink(new DelegateReportSink(sink ?? throw new ArgumentNullException(nameof(sink))), filter);
        }
    }
}
