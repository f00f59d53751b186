/*
 * Checks the window's fetch against a local TestServer through HttpClientRequester. It covers
 * reading bodies as text, JSON, bytes or blobs, request bodies for forms and search parameters,
 * URL resolution against the document base, content types and aborting. The server lambdas echo
 * what they received so the response text can be compared directly. Abort tests block the server
 * on a ManualResetEventSlim and release it after asserting, so the server handler can finish.
 */
namespace AngleSharp.Io.Tests;

using AngleSharp.Dom;
using AngleSharp.Io.Dom;
using AngleSharp.Io.Network;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

public class FetchTests
{
    [Fact]
    public async Task FetchGivesStatusHeadersAndTheBodyAsTextJsonBytesOrBlob()
    {
        // Every path returns the same JSON with an X-Id header, and only /missing gets a 404.
        using var server = new TestServer((request, _, response) =>
        {
            response.ContentType = "application/json";
            response.AddHeader("X-Id", "7");
            // The body is 13 characters, but é takes two bytes in UTF-8, so it is 14 bytes on the
            // wire.
            TestServer.Write(response, "{\"a\":[1,\"é\"]}", request.Url!.AbsolutePath == "/missing" ? 404 : 200);
        });
        var window = new BrowsingContext(new HttpClientRequester()).Window;

        var response = await window.Fetch(server.Address + "data");
        // The clone is taken before any read, so it keeps its own readable body after the original
        // is consumed by Json.
        var clone = response.Clone();
        // JSON objects come back as dictionaries, arrays as object arrays and numbers as doubles,
        // which is why 1 compares as 1.0.
        var json = (Dictionary<String, Object?>)(await response.Json())!;
        // A body can be read only once, so every further format needs a fresh fetch.
        var bytes = await (await window.Fetch(server.Address + "data")).ArrayBuffer();
        var blob = await (await window.Fetch(server.Address + "data")).Blob();
        // An HTTP error status still resolves the fetch instead of throwing; IsOk and Status
        // report it.
        var missing = await window.Fetch(server.Address + "missing");

        // The header lookup ignores case ("x-ID" finds "X-Id"), and Url is the requested address.
        Assert.Equal((200, true, "7", server.Address + "data"), (response.Status, response.IsOk, response.Headers.Get("x-ID"), response.Url));
        Assert.Equal(new Object[] { 1.0, "é" }, (Object?[])json["a"]!);
        Assert.Equal("{\"a\":[1,\"é\"]}", await clone.Text());
        Assert.Equal(14, bytes.Length);
        Assert.Equal(("application/json", 14), (blob.Type, blob.Length));
        Assert.Equal((404, false, "Not Found"), (missing.Status, missing.IsOk, missing.StatusText));
        // The original body was already consumed by Json, so a second read throws
        // InvalidOperationException.
        await Assert.ThrowsAsync<InvalidOperationException>(() => response.Text());
    }

    [Fact]
    public async Task FetchPostsFormDataAsMultipartAndSearchParamsAsAForm()
    {
        // Echoes the request's content type and body, joined by a bar, so one string shows both.
        using var server = new TestServer((request, body, response) => TestServer.Write(response, request.ContentType + "|" + body));
        var window = new BrowsingContext(new HttpClientRequester()).Window;
        var form = new FormData();
        form.Append("a", "1");

        // The lowercase "post" still reaches the server as POST, as the request lines below
        // confirm.
        var multipart = await (await window.Fetch(server.Address, new FetchOptions { Method = "post", Body = form })).Text();
        // The space in "x y" is encoded as '+' in the form body.
        var encoded = await (await window.Fetch(server.Address, new FetchOptions { Method = "POST", Body = new UrlSearchParams("b=2&c=x y") })).Text();

        // The boundary is generated, so it is cut from the echoed content type between the fixed
        // prefix and the bar and reused in the expected text.
        var boundary = multipart.Substring("multipart/form-data; boundary=".Length, multipart.IndexOf('|') - "multipart/form-data; boundary=".Length);
        Assert.Equal($"multipart/form-data; boundary={boundary}|--{boundary}\r\nContent-Disposition: form-data; name=\"a\"\r\n\r\n1\r\n--{boundary}--\r\n", multipart);
        Assert.Equal("application/x-www-form-urlencoded;charset=UTF-8|b=2&c=x+y", encoded);
        Assert.Equal(new[] { "POST /", "POST /" }, server.Requests.ConvertAll(m => m.Line));
    }

    [Fact]
    public async Task ARelativeUrlResolvesAgainstTheBaseOfTheDocument()
    {
        // Echoes the path and query so the resolved URL can be read back.
        using var server = new TestServer((request, _, response) => TestServer.Write(response, request.Url!.PathAndQuery));
        var window = new BrowsingContext(new HttpClientRequester()).Window;
        var html = window.Document.AppendChild(window.Document.CreateElement("html"));
        var @base = window.Document.CreateElement("base");
        @base.SetAttribute("href", server.Address + "dir/page");
        // Placing a base element in the document makes its href the base for relative fetch URLs.
        html.AppendChild(@base);

        // "../x" against "dir/page" goes from /dir/ up to /, giving /x?y=1.
        var response = await window.Fetch("../x?y=1");

        Assert.Equal("/x?y=1", await response.Text());
    }

    [Fact]
    public async Task BodiesGetTheFetchContentTypesTheUrlLosesItsFragmentAndABeaconUsesTheBase()
    {
        var beacon = new TaskCompletionSource<String>();
        using var server = new TestServer((request, body, response) =>
        {
            // Only the beacon is a POST, so only it completes the source; every request still gets
            // an empty answer.
            if (request.HttpMethod == "POST") beacon.SetResult($"{request.Url!.AbsolutePath} [{request.Headers["Content-Type"]}] {body}");
            TestServer.Write(response, "");
        });
        var window = WebLockTests.Secure(server.Address + "page", new HttpClientRequester());
        var @base = window.Document.AppendChild(window.Document.CreateElement("html")).AppendChild(window.Document.CreateElement("base"));
        ((IElement)@base).SetAttribute("href", server.Address + "dir/");
        // A blob built without a type, so its requests carry no Content-Type.
        var blob = new Blob(new Object[] { "x" });

        // The fragment is dropped, so the response Url ends at "x".
        var response = await window.Fetch(server.Address + "x#frag");
        // The beacon resolves against the base (/dir/) and not the document address.
        Assert.True(window.Navigator.SendBeacon("beacon", blob));

        Assert.Equal(server.Address + "x", response.Url);
        // The blob has no type, so the server sees no Content-Type header and the brackets stay
        // empty.
        Assert.Equal("/dir/beacon [] x", await beacon.Task.WaitAsync(TimeSpan.FromSeconds(10)));
        // A FetchRequest is built directly so its headers can be checked without sending anything.
        var request = new FetchRequest(window, server.Address, new FetchOptions { Method = "post", Body = blob });
        // Search parameters get the form content type, while a typeless blob gets none, whether as
        // a Response body or a request body.
        Assert.Equal(("application/x-www-form-urlencoded;charset=UTF-8", null, null), (new Response(new UrlSearchParams("a=1")).Headers.Get("content-type"), new Response(blob).Headers.Get("content-type"), request.Headers.Get("content-type")));
    }

    [Fact]
    public async Task AnAbortedFetchFailsWithAbortError()
    {
        using var release = new ManualResetEventSlim();
        using var server = new TestServer((_, _, response) =>
        {
            // The handler holds the response for up to 10 seconds, so the fetch is still pending
            // when it is aborted.
            release.Wait(TimeSpan.FromSeconds(10));
            TestServer.Write(response, "late");
        });
        var window = new BrowsingContext(new HttpClientRequester()).Window;
        var controller = new AbortController();

        var fetch = window.Fetch(server.Address, new FetchOptions { Signal = controller.Signal });
        controller.Abort();
        var error = await Assert.ThrowsAsync<DomException>(() => fetch);
        // Releasing after the assertion lets the blocked handler finish, so disposing the server
        // does not wait out the timeout.
        release.Set();

        Assert.Equal("AbortError", error.Name);
        // A signal that is already aborted makes a new fetch fail at once.
        await Assert.ThrowsAsync<DomException>(() => window.Fetch(server.Address, new FetchOptions { Signal = controller.Signal }));
    }

    [Fact]
    public async Task AFetchAbortedWhileItsBodyIsReadFailsTheReadWithAbortError()
    {
        using var release = new ManualResetEventSlim();
        using var server = new TestServer((_, _, response) =>
        {
            // Chunked output with one flushed byte lets the headers arrive and the fetch resolve
            // while the body stays unfinished.
            response.SendChunked = true;
            response.OutputStream.Write(new Byte[] { 65 });
            response.OutputStream.Flush();
            release.Wait(TimeSpan.FromSeconds(10));
        });
        var window = new BrowsingContext(new HttpClientRequester()).Window;
        var controller = new AbortController();

        var response = await window.Fetch(server.Address, new FetchOptions { Signal = controller.Signal });
        // The read is started but not awaited, so the abort lands while it waits for more body.
        var text = response.Text();
        controller.Abort();
        // The 5-second cap turns a read that ignores the abort into a test failure instead of a
        // hang.
        var error = await Assert.ThrowsAsync<DomException>(() => text.WaitAsync(TimeSpan.FromSeconds(5)));
        release.Set();

        Assert.Equal("AbortError", error.Name);
    }
}
