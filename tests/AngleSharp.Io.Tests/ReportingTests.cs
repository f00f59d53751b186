/*
 * Tests the reporting pipeline. A ReportingRequester wraps another requester and turns network
 * failures and HTTP error statuses into reports queued on a ReportingService. The service filters
 * and bounds its queue, flushes to matching sinks, and hands reports to the ReportingObserver
 * instances of a window. Network cases either aim at a free local port, so the connection is
 * refused, or at a TestServer that records each request it receives.
 */
namespace AngleSharp.Io.Tests;

using AngleSharp.Dom;
using AngleSharp.Io.Dom;
using AngleSharp.Io.Network;
using AngleSharp.Io.Reporting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

public class ReportingTests
{
    /// <summary>
    /// Sends a plain GET with no cancellation; the refused-connection test awaits it without
    /// expecting an exception, so the wrapping requester returns rather than throws there.
    /// </summary>
    private static async Task<IResponse> SendAsync(IRequester requester, String address) =>
        await requester.RequestAsync(new Request { Address = new Url(address) }, CancellationToken.None);

    [Fact]
    public async Task ARefusedConnectionBecomesANetworkErrorReport()
    {
        var service = new ReportingService(new ReportingOptions());
        var requester = new ReportingRequester(new HttpClientRequester(), service);

        // The address carries credentials and a fragment so the test can check that both are
        // removed from the reported URL.
        await SendAsync(requester, "http://user:pw@127.0.0.1:" + TestServer.FreePort() + "/page#part");

        var report = Assert.Single(service.GetReports());
        var body = Assert.IsType<NetworkErrorReportBody>(report.Body);
        // A status code of 0 reflects that no HTTP response arrived.
        Assert.Equal(("network-error", "connection", "tcp.refused", "GET", 0), (report.Type, body.Phase, body.Type, body.Method, body.StatusCode));
        Assert.DoesNotContain("pw", report.Url);
        Assert.DoesNotContain("#part", report.Url);
    }

    [Fact]
    public async Task ACancelledRequestIsRethrownAndReportedAsAbandoned()
    {
        var service = new ReportingService(new ReportingOptions());
        var requester = new ReportingRequester(new HttpClientRequester(), service);

        // The token is already cancelled; the exception still reaches the caller, and a report in
        // phase application with type abandoned is queued as well.
        await Assert.ThrowsAnyAsync<OperationCanceledException>(() =>
            requester.RequestAsync(new Request { Address = new Url("http://127.0.0.1:" + TestServer.FreePort() + "/") }, new CancellationToken(true)));

        var body = Assert.IsType<NetworkErrorReportBody>(Assert.Single(service.GetReports()).Body);
        Assert.Equal(("application", "abandoned"), (body.Phase, body.Type));
    }

    [Fact]
    public async Task AnHttpErrorIsReportedToTheLearnedEndpointAsReportsJson()
    {
        using var server = new TestServer((request, _, response) =>
        {
            // Every response advertises a default endpoint at /reports, which the
            // EndpointReportSink learns and posts to when flushing.
            response.AddHeader("Reporting-Endpoints", "default=\"/reports\"");
            TestServer.Write(response, "", request.Url!.AbsolutePath == "/missing" ? 404 : 200);
        });
        var client = new HttpClientRequester();
        var service = new ReportingService(new ReportingOptions().AddSink(new EndpointReportSink(client)));
        var requester = new ReportingRequester(client, service);

        await SendAsync(requester, server.Address + "missing");
        await SendAsync(requester, server.Address + "fine");
        // Only the 404 produces a report, so FlushAsync returns a delivered count of 1 and the
        // queue is empty afterwards.
        var flushed = await service.FlushAsync();

        Assert.Equal(1, flushed);
        // The last request the server saw is the report POST, made after the two page requests.
        var (line, headers, body) = server.Requests.Last();
        Assert.Equal(("POST /reports", "application/reports+json"), (line, headers["Content-Type"]));
        Assert.Contains("\"type\":\"http.error\"", body);
        Assert.Contains("\"status_code\":404", body);
        Assert.Empty(service.GetReports());
    }

    [Fact]
    public async Task TheServiceFiltersAndFlushesToTheSinksThatMatch()
    {
        var all = new MemoryReportSink();
        var crashes = new MemoryReportSink();
        // The service filter admits only crash and deprecation reports, and MaxQueueSize 2 keeps
        // the newest two. Trace: crash/1, deprecation/2 and crash/3 are queued, so 2 and 3 remain.
        // The all sink gets both, and the crashes sink only 3.
        var options = new ReportingOptions { Filter = ReportFilter.ForTypes(ReportTypes.Crash, ReportTypes.Deprecation), MaxQueueSize = 2 }
            .AddSink(all)
            .AddSink(crashes, ReportFilter.ForTypes(ReportTypes.Crash));
        var service = new ReportingService(options);

        // QueueReport returns false for a type the service filter rejects.
        Assert.False(service.QueueReport(new Report(ReportTypes.Intervention, "https://a.com/", null)));
        service.QueueReport(new Report(ReportTypes.Crash, "https://a.com/1", null));
        service.QueueReport(new Report(ReportTypes.Deprecation, "https://a.com/2", null));
        service.QueueReport(new Report(ReportTypes.Crash, "https://a.com/3", null));
        await service.FlushAsync();

        Assert.Equal(["https://a.com/2", "https://a.com/3"], all.Reports.Select(r => r.Url));
        Assert.Equal(["https://a.com/3"], crashes.Reports.Select(r => r.Url));
    }

    [Fact]
    public void AReportingObserverReceivesTheReportsOfItsWindow()
    {
        var service = new ReportingService(new ReportingOptions());
        var window = new BrowsingContext(service).Window;
        service.QueueReport(new Report(ReportTypes.Deprecation, "https://a.com/old", null));
        var seen = new List<String>();
        // Buffered delivers the report queued before Observe, and the Types list excludes the
        // crash; after Disconnect the late report is not seen. The assert follows with no wait.
        var observer = new ReportingObserver(window, (reports, _) => seen.AddRange(reports.Select(r => r.Url)),
            new ReportingObserverOptions { Buffered = true, Types = [ReportTypes.Deprecation] });

        observer.Observe();
        service.QueueReport(new Report(ReportTypes.Crash, "https://a.com/crash", null));
        service.QueueReport(new Report(ReportTypes.Deprecation, "https://a.com/new", null));
        observer.Disconnect();
        service.QueueReport(new Report(ReportTypes.Deprecation, "https://a.com/late", null));

        Assert.Equal(["https://a.com/old", "https://a.com/new"], seen);
    }

    [Fact]
    public void AReportingObserverWithEmptyTypesReceivesEveryReport()
    {
        var service = new ReportingService(new ReportingOptions());
        var seen = new List<String>();
        var observer = new ReportingObserver(new BrowsingContext(service).Window, (reports, _) => seen.AddRange(reports.Select(r => r.Type)),
            new ReportingObserverOptions { Types = [] });

        observer.Observe();
        service.QueueReport(new Report(ReportTypes.Crash, "https://a.com/crash", null));
        service.QueueReport(new Report(ReportTypes.Deprecation, "https://a.com/old", null));

        Assert.Equal([ReportTypes.Crash, ReportTypes.Deprecation], seen);
    }
}
