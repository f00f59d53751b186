/*
 * Wraps another requester and turns its failures and error responses into network-error reports
 * queued on a ReportingService. PerformRequestAsync times the inner request, reports a thrown
 * exception before rethrowing it, and treats a missing response or status 0 as a failure. For real
 * responses it learns endpoints from the Reporting-Endpoints header and reports statuses of 400
 * and above. Classify and ClassifySocketError map an exception to a phase and type pair, and the
 * service options decide whether each kind of report is captured at all.
 */
namespace AngleSharp.Io.Reporting
{
    using AngleSharp.Dom;
    using System;
    using System.Diagnostics;
    using System.Net.Security;
    using System.Net.Sockets;
    using System.Security.Authentication;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// An <see cref="IRequester"/> creating network-error reports.
    /// </summary>
    public class ReportingRequester : BaseRequester
    {
        private readonly IRequester _inner;
        private readonly ReportingService _service;

        /// <summary>
        /// Creates a new requester associated with the service.
        /// </summary>
        /// <param name="inner">The inner requester.</param>
        /// <param name="service">The reporting service.</param>
        public ReportingRequester(IRequester inner, ReportingService service)
        {
            _inner = inner ?? throw new ArgumentNullException(nameof(inner));
            _service = service ?? throw new ArgumentNullException(nameof(service));
        }

        /// <summary>
        /// Gets the wrapped requester.
        /// </summary>
        public IRequester Inner => _inner;

        /// <summary>
        /// Gets the associated reporting service.
        /// </summary>
        public ReportingService Service => _service;

        /// <summary>
        /// Checks if the wrapped requester supports the protocol.
        /// </summary>
        /// <param name="protocol">The protocol name.</param>
        public override Boolean SupportsProtocol(String protocol) => _inner.SupportsProtocol(protocol);

        /// <summary>
        /// Performs a request by delegating it to the wrapped requester.
        /// </summary>
        /// <param name="request">The request to perform.</param>
        /// <param name="cancel">Cancellation for the request.</param>
        protected override async Task<IResponse> PerformRequestAsync(Request request, CancellationToken cancel)
        {
            // Started before the inner call so the elapsed time covers the whole request, failed
            // ones included.
            var stopwatch = Stopwatch.StartNew();

            IResponse response;

            try
            {
                response = await _inner.RequestAsync(request, cancel).ConfigureAwait(false);
            }
            catch (Exception error)
            {
                // The failure is queued and the exception is then rethrown unchanged, so reporting
                // never hides the error from the caller.
                ReportFailure(request, error, cancel, stopwatch.ElapsedMilliseconds);
                throw;
            }

            // A null response and a response with status code 0 both yield 0 and take the same
            // failure path.
            var status = (Int32)(response?.StatusCode ?? 0);

            if (status == 0)
            {
                // The error looked up through NetworkFailures is classified like a thrown one; a
                // null error falls through Classify to application/unknown.
                ReportFailure(request, NetworkFailures.Get(response), cancel, stopwatch.ElapsedMilliseconds);
            }
            else
            {
                // Endpoints are learned against the response's own address, falling back to the
                // request address when the response has none.
                if (response.Headers.TryGetValue("Reporting-Endpoints", out var endpoints))
                {
                    _service.LearnEndpoints(response.Address ?? request.Address, endpoints);
                }

                // A 404 response with CaptureHttpErrors on queues a report with phase application,
                // type http.error and status 404, and the response is still returned as usual.
                if (status >= 400 && _service.Options.CaptureHttpErrors)
                {
                    Report(request, "application", "http.error", status, stopwatch.ElapsedMilliseconds);
                }
            }

            return response;
        }

        private void ReportFailure(Request request, Exception error, CancellationToken cancel, Int64 elapsed)
        {
            // When CaptureNetworkErrors is off nothing is queued, but a thrown exception still
            // propagates from PerformRequestAsync.
            if (_service.Options.CaptureNetworkErrors)
            {
                var (phase, type) = Classify(error, cancel);
                Report(request, phase, type, 0, elapsed);
            }
        }

        private void Report(Request request, String phase, String type, Int32 status, Int64 elapsed)
        {
            // The copied URL drops the fragment, user name and password, so the report carries no
            // credentials embedded in the address.
            var url = new Url(request.Address) { Fragment = null, UserName = null, Password = null };
            // The method is upper-cased, so Get becomes GET; status is 0 for transport failures.
            var body = new NetworkErrorReportBody
            {
                ElapsedTime = elapsed,
                Phase = phase,
                Type = type,
                Referrer = GetHeader(request, HeaderNames.Referer),
                Method = request.Method.ToString().ToUpperInvariant(),
                StatusCode = status
            };

            // The destination comes from the options, and the queue's own filter may still reject
            // the report.
            var report = new Report(ReportTypes.NetworkError, url.Href, body, _service.Options.NetworkErrorDestination)
            {
                UserAgent = GetHeader(request, HeaderNames.UserAgent)
            };

            _service.QueueReport(report);
        }

        private static String GetHeader(Request request, String name)
        {
            // Header names are compared case-insensitively and the first match wins; a missing
            // header or null value gives an empty string.
            foreach (var header in request.Headers)
            {
                if (header.Key.Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    return header.Value ?? String.Empty;
                }
            }

            return String.Empty;
        }

        internal static (String phase, String type) Classify(Exception error, CancellationToken cancel)
        {
            // Cancellation through the caller's token counts as abandoned; any other
            // OperationCanceledException, such as one from a timeout elsewhere, counts as
            // tcp.timed_out.
            if (error is OperationCanceledException)
            {
                return cancel.IsCancellationRequested
                    ? ("application", "abandoned")
                    : ("connection", "tcp.timed_out");
            }

            // Walks the InnerException chain and the first recognised type wins, so a wrapper
            // exception around a SocketException with ConnectionRefused gives
            // connection/tcp.refused.
            for (var current = error; current is not null; current = current.InnerException)
            {
                if (current is SocketException socket)
                {
                    return ClassifySocketError(socket.SocketErrorCode);
                }
                else if (current is AuthenticationException)
                {
                    return ("connection", "tls.failed");
                }
                else if (current is TimeoutException)
                {
                    return ("connection", "tcp.timed_out");
                }
            }

            // Reached when nothing in the chain is recognised, or when error is null and the loop
            // never runs.
            return ("application", "unknown");
        }

        private static (String phase, String type) ClassifySocketError(SocketError error)
        {
            // Name-resolution codes map to the dns phase, the rest to connection, and any code not
            // listed becomes tcp.failed.
            switch (error)
            {
                case SocketError.HostNotFound:
                case SocketError.NoData:
                    return ("dns", "dns.name_not_resolved");
                case SocketError.TryAgain:
                    return ("dns", "dns.failed");
                case SocketError.ConnectionRefused:
                    return ("connection", "tcp.refused");
                case SocketError.ConnectionReset:
                    return ("connection", "tcp.reset");
                case SocketError.ConnectionAborted:
                    return ("connection", "tcp.aborted");
                case SocketError.TimedOut:
                    return ("connection", "tcp.timed_out");
                case SocketError.HostUnreachable:
                case SocketError.NetworkUnreachable:
                    return ("connection", "tcp.address_unreachable");
                case SocketError.AddressNotAvailable:
                    return ("connection", "tcp.address_invalid");
                default:
                    return ("connection", "tcp.failed");
            }
        }
    }
}
