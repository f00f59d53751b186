/*
 * Checks the two requesters directly. HttpClientRequester is tested against a local TestServer
 * that echoes the method and content type it receives. AboutRequester serves only the about:
 * routes registered with SetRoute.
 */
namespace AngleSharp.Io.Tests;

using AngleSharp.Dom;
using AngleSharp.Io.Network;
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

public class RequesterTests
{
    [Fact]
    public async Task TheHttpRequesterSendsAGetAndAPostWithABody()
    {
        using var server = new TestServer((request, body, response) =>
        {
            response.AddHeader("X-Seen", request.HttpMethod + ":" + request.ContentType);
            // The server answers 201 with the echoed body for a POST and 200 with hello otherwise;
            // X-Seen shows which method and content type arrived.
            TestServer.Write(response, body.Length > 0 ? "got " + body : "hello", request.HttpMethod == "POST" ? 201 : 200);
        });
        var requester = new HttpClientRequester();

        using var get = await requester.RequestAsync(new Request { Address = new Url(server.Address + "x") }, CancellationToken.None);
        var post = new Request { Address = new Url(server.Address + "x"), Method = HttpMethod.Post, Content = new MemoryStream(Encoding.UTF8.GetBytes("a=1")) };
        post.Headers["Content-Type"] = "application/x-www-form-urlencoded";
        using var posted = await requester.RequestAsync(post, CancellationToken.None);

        // The GET sends no content type, so X-Seen ends with a bare colon; reading x-seen in lower
        // case shows response headers match case-insensitively.
        Assert.Equal((HttpStatusCode.OK, "GET:", "hello"), (get.StatusCode, get.Headers["x-seen"], new StreamReader(get.Content).ReadToEnd()));
        Assert.Equal((HttpStatusCode.Created, "POST:application/x-www-form-urlencoded", "got a=1"), (posted.StatusCode, posted.Headers["X-Seen"], new StreamReader(posted.Content).ReadToEnd()));
        // The response address is the requested URL as sent.
        Assert.Equal(server.Address + "x", get.Address.Href);
    }

    [Fact]
    public async Task AboutRequesterAnswersItsRoutesAndRefusesOthers()
    {
        var requester = new AboutRequester();
        requester.SetRoute("blank", (request, _) => Task.FromResult<IResponse>(new DefaultResponse { Address = request.Address, Content = new MemoryStream(Encoding.UTF8.GetBytes("empty")) }));

        // The route is registered as blank, yet BLANK with a query still matches, so the name is
        // compared case-insensitively and the query is ignored.
        using var blank = await requester.RequestAsync(new Request { Address = new Url("about:BLANK?x=1") }, CancellationToken.None);
        var other = await requester.RequestAsync(new Request { Address = new Url("about:config") }, CancellationToken.None);

        Assert.Equal("empty", new StreamReader(blank.Content).ReadToEnd());
        // An about: address with no route yields a null response, not an exception.
        Assert.Null(other);
        // SupportsProtocol matches the about scheme in any case and refuses other schemes.
        Assert.True(requester.SupportsProtocol("ABOUT"));
        Assert.False(requester.SupportsProtocol("http"));
    }
}
