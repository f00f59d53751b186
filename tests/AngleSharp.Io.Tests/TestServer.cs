/*
 * Runs an HttpListener on a free loopback port and serves requests from a background loop that the
 * constructor starts. For each request, the method with the path and query, the headers and the
 * fully read body are appended to Requests under a lock. The handler then writes the reply, which
 * Write can do for UTF-8 text, and the loop closes the response. Dispose closes the listener, and
 * the loop ends when GetContextAsync throws.
 */
namespace AngleSharp.Io.Tests;

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

/// <summary>
/// An HTTP server on 127.0.0.1 for the tests: each request is recorded and answered by the handler.
/// </summary>
sealed class TestServer : IDisposable
{
    private readonly HttpListener _listener = new();
    private readonly Action<HttpListenerRequest, String, HttpListenerResponse> _handler;

    public TestServer(Action<HttpListenerRequest, String, HttpListenerResponse> handler)
    {
        _handler = handler;
        // The address ends in "/" because HttpListener only accepts prefixes with a trailing
        // slash, and it is reused as that prefix.
        Address = "http://127.0.0.1:" + FreePort() + "/";
        _listener.Prefixes.Add(Address);
        _listener.Start();
        // The serve loop is not awaited, so the constructor returns as soon as the listener is
        // started.
        _ = ServeAsync();
    }

    /// <summary>
    /// Gets the address with the trailing slash.
    /// </summary>
    public String Address { get; }

    /// <summary>
    /// Gets the requests as "METHOD /path", with their headers and bodies.
    /// </summary>
    public List<(String Line, WebHeaderCollection Headers, String Body)> Requests { get; } = new();

    public static Int32 FreePort()
    {
        // Port 0 makes the system choose a free port; the probe is stopped at once so the listener
        // can bind that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public static void Write(HttpListenerResponse response, String body, Int32 status = 200)
    {
        var bytes = Encoding.UTF8.GetBytes(body);
        response.StatusCode = status;
        // The length is set before the first write because the headers are sent with it.
        response.ContentLength64 = bytes.Length;
        response.OutputStream.Write(bytes);
    }

    public void Dispose() => _listener.Close();

    private async Task ServeAsync()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;

            try
            {
                context = await _listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }

            // The body is read to the end before the handler runs, so it can be recorded and also
            // handed to the handler as a string.
            var body = new StreamReader(context.Request.InputStream).ReadToEnd();

            // The loop runs apart from the test thread, so Requests is locked while an entry is
            // added; readers should lock it too.
            lock (Requests)
            {
                Requests.Add((context.Request.HttpMethod + " " + context.Request.Url!.PathAndQuery, (WebHeaderCollection)context.Request.Headers, body));
            }

            _handler(context.Request, body, context.Response);
            // Closing sends the response even when the handler wrote nothing.
            context.Response.Close();
        }
    }
}
