namespace AngleSharp.Io.Reporting
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Keeps reports in memory, primarily for scenario tests.
    /// </summary>
    public sealed class MemoryReportSink : IReportSink
    {
        /// <summary>
        /// Every member locks this list, so sends and reads from different threads do not
        /// interleave.
        /// </summary>
        private readonly List<Report> _reports = new();

        /// <summary>
        /// Gets a snapshot of all accepted reports.
        /// </summary>
        public IReadOnlyList<Report> Reports
        {
            get
            {
                lock (_reports)
                {
                    // Returns a copy; later sends or Clear do not change it.
                    return _reports.ToArray();
                }
            }
        }

        /// <summary>
        /// Clears the in-memory report history.
        /// </summary>
        public void Clear()
        {
            lock (_reports)
            {
                _reports.Clear();
            }
        }

        /// <inheritdoc />
        public Task SendAsync(IReadOnlyList<Report> reports, CancellationToken cancel)
        {
            lock (_reports)
            {
                _reports.AddRange(reports);
            }

            return Task.CompletedTask;
        }
    }
}
