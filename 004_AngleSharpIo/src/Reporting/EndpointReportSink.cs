/*
 * Posts reports to their endpoint URLs, one request per distinct endpoint, each carrying a JSON
 * array of that group's delivery dictionaries with the application/reports+json content type.
 * Reports without an endpoint URL are skipped. A missing or non-2xx response is recorded rather
 * than thrown, and the failed endpoints are reported together in one exception after the loop.
 */
namespace AngleSharp.Io.Reporting
{
    using AngleSharp.Dom;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Delivers reports to their retained endpoint URLs through a requester service.
    /// </summary>
    public sealed class EndpointReportSink : IReportSink
    {
        private readonly IRequester _requester;

        /// <summary>
        /// Creates a sink around any AngleSharp.Io requester; protocol filters apply normally.
        /// </summary>
        public EndpointReportSink(IRequester requester)
        {
            _requester = requester ?? throw new ArgumentNullException(nameof(requester));
        }

        /// <inheritdoc />
        public async Task SendAsync(IReadOnlyList<Report> reports, CancellationToken cancel)
        {
            var failed = new List<String>();
            // Read once so that every report's age in this batch is measured against the same
            // instant; the Clock property lets internal code replace the time source.
            var now = Clock();

            // Grouping is ordinal, so endpoint URLs that differ only in letter case get separate
            // requests.
            foreach (var group in reports.Where(report => !String.IsNullOrEmpty(report.EndpointUrl)).GroupBy(report => report.EndpointUrl!, StringComparer.Ordinal))
            {
                var payload = ReportJson.Serialize(group.Select(report => report.ToDeliveryDictionary(now)).ToArray());
                var request = new Request
                {
                    Method = HttpMethod.Post,
                    Address = new Url(group.Key),
                    Content = new MemoryStream(Encoding.UTF8.GetBytes(payload), writable: false)
                };
                request.Headers[HeaderNames.ContentType] = "application/reports+json";
                using var response = await _requester.RequestAsync(request, cancel).ConfigureAwait(false);
                var status = response is not null ? (Int32)response.StatusCode : 0;

                // Only 200 through 299 pass: for example 204 succeeds, while 302 and a null
                // response, which gives a status of 0, are recorded as failures.
                if (status < (Int32)HttpStatusCode.OK || status > (Int32)HttpStatusCode.MultipleChoices - 1)
                {
                    failed.Add(group.Key);
                }
            }

            if (failed.Count > 0)
            {
                // Thrown only after all groups are tried; an exception from RequestAsync itself
                // propagates at once and skips the remaining groups.
                throw new InvalidOperationException("Delivering reports failed for: " + String.Join(", ", failed));
            }
        }

        internal Func<DateTimeOffset> Clock
        {
            get;
            set;
        } = () => DateTimeOffset.UtcNow;
    }
}
