using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;


namespace AngleSharp.Io.Reporting
{
    /// <summary>
    /// The interfaces provides a mechanism to handle the sending of reports.
    /// </summary>
    public interface IReportSink
    {
        /// <summary>
        /// Handles the reports by sending them to the collector.
        /// </summary>
        /// <param name="reports">The reports to send.</param>
        /// <param name="cancel">The cancellation token to abort.</param>
        /// <returns>The task which represents the processing.</returns>
        Task SendAsync(IReadOnlyList<Report> reports, CancellationToken cancel);
    }
}
