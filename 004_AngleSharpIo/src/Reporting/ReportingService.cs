/*
 * Holds the queue of reports and delivers it to the sinks registered in the options. QueueReport
 * filters each report, stamps its time and endpoint, and adds it under a lock, dropping the oldest
 * entries once MaxQueueSize is exceeded. FlushAsync takes and clears the whole queue in one step,
 * then sends each sink the reports its filter selects. LearnEndpoints stores endpoints per origin
 * from Reporting-Endpoints headers, and ResolveEndpoint prefers those over the ones configured in
 * the options. An optional timer calls the flush in the background until Dispose.
 */
namespace AngleSharp.Io.Reporting
{
    using AngleSharp.Dom;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Queues and delivers reports.
    /// </summary>
    public sealed class ReportingService : IDisposable
    {
        private readonly ReportingOptions _options;
        private readonly List<Report> _queue;
        private readonly Dictionary<String, Dictionary<String, String>> _endpointsByOrigin;
        /// <summary>
        /// Stays null unless a positive flush interval was configured.
        /// </summary>
        private readonly Timer _timer;

        /// <summary>
        /// Creates a new service.
        /// </summary>
        /// <param name="options">The service options.</param>
        public ReportingService(ReportingOptions options)
        {
            _options = options ?? throw new ArgumentNullException(nameof(options));
            _queue = new List<Report>();
            _endpointsByOrigin = new Dictionary<String, Dictionary<String, String>>(StringComparer.Ordinal);

            // An interval of 30 seconds gives a first flush after 30 seconds and then one every 30
            // seconds; null, zero or negative intervals give no timer.
            if (options.FlushInterval is TimeSpan interval && interval > TimeSpan.Zero)
            {
                _timer = new Timer(_ => FlushInBackground(), null, interval, interval);
            }
        }

        /// <summary>
        /// Raised when a report has been queued.
        /// </summary>
        public event EventHandler<ReportEventArgs> ReportQueued;

        /// <summary>
        /// Gets the associated options.
        /// </summary>
        public ReportingOptions Options => _options;

        /// <summary>
        /// Queues a report if it matches the configured filter.
        /// </summary>
        /// <param name="report">The report.</param>
        public Boolean QueueReport(Report report)
        {
            if (report is null)
            {
                throw new ArgumentNullException(nameof(report));
            }

            // A rejected report is returned as false without being stamped or queued.
            if (_options.Filter is not null && !_options.Filter.Matches(report))
            {
                return false;
            }

            report.Timestamp = _options.Clock();
            // The endpoint is fixed at queue time, so endpoints learned afterwards do not change
            // reports already queued.
            report.EndpointUrl = ResolveEndpoint(report.Url, report.Destination);

            lock (_queue)
            {
                _queue.Add(report);

                // Trims from the front, so the oldest reports go first: with a limit of 1000 and
                // 1001 queued, the single oldest is removed. A limit of 0 or below never trims.
                if (_options.MaxQueueSize > 0 && _queue.Count > _options.MaxQueueSize)
                {
                    _queue.RemoveRange(0, _queue.Count - _options.MaxQueueSize);
                }
            }

            // Raised outside the lock, after the report is in the queue.
            ReportQueued?.Invoke(this, new ReportEventArgs(report));
            return true;
        }

        /// <summary>
        /// Gets the queued reports, optionally filtered.
        /// </summary>
        /// <param name="filter">An optional filter.</param>
        public IReadOnlyList<Report> GetReports(ReportFilter filter = null)
        {
            lock (_queue)
            {
                // Returns a copy, so filtering here never removes anything from the queue.
                return _queue.Where(report => filter is null || filter.Matches(report)).ToArray();
            }
        }

        /// <summary>
        /// Sends the queued reports to each registered sink matching its filter.
        /// Reports are cleared after each sink has been attempted once.
        /// </summary>
        /// <param name="cancel">Cancellation for the delivery.</param>
        public async Task<Int32> FlushAsync(CancellationToken cancel = default)
        {
            Report[] reports;

            lock (_queue)
            {
                // Taking and clearing in one locked step means reports queued during delivery wait
                // for the next flush; taken reports are not put back when a sink fails.
                reports = _queue.ToArray();
                _queue.Clear();
            }

            var errors = new List<Exception>();

            // The sink list is copied so it may change while deliveries are awaited.
            foreach (var registration in _options.Sinks.ToArray())
            {
                var selected = reports.Where(report => registration.Filter is null || registration.Filter.Matches(report)).ToArray();

                if (selected.Length > 0)
                {
                    try
                    {
                        await registration.Sink.SendAsync(selected, cancel).ConfigureAwait(false);
                    }
                    catch (Exception error)
                    {
                        // A failing sink does not stop delivery to the remaining sinks.
                        errors.Add(error);
                    }
                }
            }

            // Errors are raised only after every sink was tried: one is rethrown as it is, several
            // are wrapped in an AggregateException.
            if (errors.Count == 1)
            {
                throw errors[0];
            }
            else if (errors.Count > 1)
            {
                throw new AggregateException(errors);
            }

            // Counts every report taken from the queue, including ones no sink selected.
            return reports.Length;
        }

        /// <summary>
        /// Disposes the automatic flush timer.
        /// </summary>
        public void Dispose() => _timer?.Dispose();

        internal void LearnEndpoints(Url address, String header)
        {
            var origin = address?.Origin;

            // Without an origin or a header nothing changes, and previously learned endpoints stay
            // in place.
            if (String.IsNullOrEmpty(origin) || header is null)
            {
                return;
            }

            // Each header replaces the origin's whole set, so a name missing from the newer header
            // is forgotten.
            var endpoints = new Dictionary<String, String>(StringComparer.Ordinal);

            foreach (var member in SplitMembers(header))
            {
                var separator = member.IndexOf('=');

                // Requires a non-empty name before '='; the value is trimmed, unquoted and
                // resolved against the address, so main="/r" becomes an absolute URL on the same
                // origin. Only http and https results are kept.
                if (separator > 0)
                {
                    var name = member.Substring(0, separator).Trim();
                    var value = member.Substring(separator + 1).Trim().Trim('"');
                    var endpoint = new Url(address, value);

                    if (name.Length > 0 && !endpoint.IsInvalid && (endpoint.Scheme == ProtocolNames.Http || endpoint.Scheme == ProtocolNames.Https))
                    {
                        endpoints[name] = endpoint.Href;
                    }
                }
            }

            lock (_endpointsByOrigin)
            {
                _endpointsByOrigin[origin] = endpoints;
            }
        }

        internal String ResolveEndpoint(String reportUrl, String destination)
        {
            // An empty report URL gives no origin, so only configured endpoints can match.
            var origin = String.IsNullOrEmpty(reportUrl) ? null : new Url(reportUrl).Origin;

            lock (_endpointsByOrigin)
            {
                if (origin is not null && _endpointsByOrigin.TryGetValue(origin, out var endpoints) && endpoints.TryGetValue(destination, out var learned))
                {
                    return learned;
                }
            }

            // Null when neither the learned nor the configured endpoints know the destination.
            return _options.Endpoints.TryGetValue(destination, out var configured) ? configured : null;
        }

        private void FlushInBackground()
        {
            // The continuation reads the exception so a faulted background flush is marked
            // observed; its errors are otherwise dropped.
            _ = FlushAsync().ContinueWith(task => task.Exception, TaskContinuationOptions.OnlyOnFaulted);
        }

        private static IEnumerable<String> SplitMembers(String header)
        {
            var start = 0;
            // Each quote toggles this flag, so commas inside quotes do not split: a="x,y", b="z"
            // yields a="x,y" and b="z" with its leading space.
            var quoted = false;

            for (var i = 0; i < header.Length; i++)
            {
                if (header[i] == '"')
                {
                    quoted = !quoted;
                }
                else if (header[i] == ',' && !quoted)
                {
                    yield return header.Substring(start, i - start);
                    start = i + 1;
                }
            }

            // The last piece is always yielded, so an empty header gives one empty member, which
            // LearnEndpoints skips for lacking '='.
            yield return header.Substring(start);
        }
    }
}
