/*
 * Checks the HTTP cache that CachingRequester places in front of HttpClientRequester, using local
 * TestServer instances. It covers fresh hits, revalidation with ETag or Last-Modified, Vary
 * variants, no-store, invalidation by unsafe methods and stale fallback when the network fails. It
 * also checks persistence through a folder and the size limit. Serve numbers each response body,
 * so a cached answer shows up as a repeated body, and server.Requests counts what reached the
 * network.
 */
namespace AngleSharp.Io.Tests;

using AngleSharp.Dom;
using AngleSharp.Io.Http;
using AngleSharp.Io.Network;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

public class HttpCacheTests
{
    /// <summary>
    /// Shared by every server in this class, so each network answer gets a distinct number.
    /// </summary>
    private static Int32 _served;

    /// <summary>
    /// Answers with the number of the request and the given headers.
    /// </summary>
    private static TestServer Serve(params (String Name, String Value)[] headers) => new((request, _, response) =>
    {
        foreach (var (name, value) in headers)
        {
            response.AddHeader(name, value);
        }

        // Interlocked keeps the count exact if handlers run at the same time.
        TestServer.Write(response, "body " + Interlocked.Increment(ref _served));
    });

    /// <summary>
    /// Sends one request with the given method and headers, reads the whole body and disposes the
    /// response before returning status and text.
    /// </summary>
    private static async Task<(HttpStatusCode Status, String Body)> GetAsync(IRequester requester, String address, HttpMethod method = HttpMethod.Get, params (String Name, String Value)[] headers)
    {
        var request = new Request { Address = new Url(address), Method = method };

        foreach (var (name, value) in headers)
        {
            request.Headers[name] = value;
        }

        using var response = await requester.RequestAsync(request, CancellationToken.None);
        return (response.StatusCode, new StreamReader(response.Content).ReadToEnd());
    }

    private static CachingRequester CreateRequester(HttpCacheOptions? options = null) =>
        new(new HttpClientRequester(), new HttpCache(options ?? new HttpCacheOptions()));

    [Fact]
    public async Task AFreshResponseComesFromTheCache()
    {
        using var server = Serve(("Cache-Control", "max-age=60"));
        var requester = CreateRequester();

        var first = await GetAsync(requester, server.Address + "a");
        var second = await GetAsync(requester, server.Address + "a");

        // An identical status and numbered body, with a single request at the server, shows the
        // second answer came from the cache.
        Assert.Equal(first, second);
        Assert.Single(server.Requests);
    }

    [Theory]
    [InlineData("ETag", "\"v1\"", "If-None-Match")]
    [InlineData("Last-Modified", "Tue, 01 Dec 2026 10:00:00 GMT", "If-Modified-Since")]
    public async Task AStaleResponseIsRevalidatedAndA304RefreshesIt(String validator, String value, String condition)
    {
        using var server = new TestServer((request, _, response) =>
        {
            // max-age=0 makes the stored answer stale at once, so the next request must
            // revalidate.
            response.AddHeader("Cache-Control", "max-age=0");
            response.AddHeader(validator, value);

            // When the conditional header matches the validator the server answers 304 with no
            // body.
            if (request.Headers[condition] == value)
            {
                response.StatusCode = 304;
            }
            else
            {
                TestServer.Write(response, "original");
            }
        });
        var requester = CreateRequester();

        await GetAsync(requester, server.Address);
        var revalidated = await GetAsync(requester, server.Address);

        // The 304 refreshes the stored entry, so the caller still sees 200 with the original body.
        Assert.Equal((HttpStatusCode.OK, "original"), revalidated);
        // The second request carried the stored validator in the matching conditional header.
        Assert.Equal(value, server.Requests[1].Headers[condition]);
    }

    [Fact]
    public async Task VaryKeepsVariantsApart()
    {
        using var server = new TestServer((request, _, response) =>
        {
            response.AddHeader("Cache-Control", "max-age=60");
            // Vary on Accept-Language makes each language a separate cache entry.
            response.AddHeader("Vary", "Accept-Language");
            TestServer.Write(response, "in " + request.Headers["Accept-Language"]);
        });
        var requester = CreateRequester();

        await GetAsync(requester, server.Address, HttpMethod.Get, ("Accept-Language", "en"));
        var german = await GetAsync(requester, server.Address, HttpMethod.Get, ("Accept-Language", "de"));
        // The third request matches the first variant and is served from the cache, so only two
        // requests reach the server.
        var english = await GetAsync(requester, server.Address, HttpMethod.Get, ("Accept-Language", "en"));

        Assert.Equal(("in de", "in en"), (german.Body, english.Body));
        Assert.Equal(2, server.Requests.Count);
    }

    [Fact]
    public async Task NoStoreIsNotKept()
    {
        using var server = Serve(("Cache-Control", "no-store, max-age=60"));
        var requester = CreateRequester();

        var first = await GetAsync(requester, server.Address);
        var second = await GetAsync(requester, server.Address);

        // no-store wins over max-age, so both requests reach the server and get different numbered
        // bodies.
        Assert.NotEqual(first.Body, second.Body);
        Assert.Equal(2, server.Requests.Count);
    }

    [Fact]
    public async Task AnUnsafeMethodInvalidatesTheEntry()
    {
        using var server = Serve(("Cache-Control", "max-age=60"));
        var requester = CreateRequester();

        await GetAsync(requester, server.Address + "item");
        await GetAsync(requester, server.Address + "item", HttpMethod.Post);
        await GetAsync(requester, server.Address + "item");

        // The POST invalidates the entry, so the following GET goes back to the server.
        Assert.Equal(["GET /item", "POST /item", "GET /item"], server.Requests.Select(r => r.Line));
    }

    [Fact]
    public async Task AStaleEntryIsServedWhenTheNetworkFails()
    {
        // Not in a using block, because the server is disposed early to make the network fail.
        var server = Serve(("Cache-Control", "max-age=0"));
        var requester = CreateRequester();
        var stored = await GetAsync(requester, server.Address);
        server.Dispose();

        // The request to the closed server fails, and the stale stored entry is returned instead.
        var stale = await GetAsync(requester, server.Address);

        Assert.Equal(stored, stale);
    }

    [Fact]
    public async Task PersistedEntriesAreThereForANewCacheOverTheSameFolder()
    {
        var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        using var server = Serve(("Cache-Control", "max-age=60"));

        try
        {
            // Two separate caches share the folder; the second finds the entry the first wrote to
            // disk.
            var first = await GetAsync(CreateRequester(new HttpCacheOptions { Handler = new PersistenceHttpCacheHandler(folder) }), server.Address);
            var second = await GetAsync(CreateRequester(new HttpCacheOptions { Handler = new PersistenceHttpCacheHandler(folder) }), server.Address);

            Assert.Equal(first, second);
            Assert.Single(server.Requests);
        }
        finally
        {
            // Removes the folder even when an assertion fails.
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public async Task AnEntryOverTheSizeLimitIsPassedOnWholeAndNotKept()
    {
        // 1000 characters, well over the 100-byte limit set below.
        var text = new String('x', 1000);
        using var server = new TestServer((_, _, response) =>
        {
            // Chunked, without Content-Length, so the cache finds the size while reading.
            response.AddHeader("Cache-Control", "max-age=60");
            response.SendChunked = true;
            using var writer = new StreamWriter(response.OutputStream);
            writer.Write(text);
        });
        var requester = CreateRequester(new HttpCacheOptions { MaxEntrySize = 100 });

        var first = await GetAsync(requester, server.Address);
        await GetAsync(requester, server.Address);

        // The oversized response still reaches the caller whole.
        Assert.Equal(text, first.Body);
        // The entry was not kept, so the second request also goes to the server.
        Assert.Equal(2, server.Requests.Count);
    }
}
