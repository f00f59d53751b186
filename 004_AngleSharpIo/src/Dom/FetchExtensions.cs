namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using AngleSharp.Io.Reporting;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Adds fetch to the window.
/// </summary>
[DomExposed("Window")]
public static class FetchExtensions
{
    /// <summary>
    /// Sends the request through the requester among the services of the window's browsing
    /// context and gives its response. A failed fetch throws; an abort of the request's signal
    /// cancels it and throws the signal's reason.
    /// </summary>
    /// <param name="window">The window that fetches.</param>
    /// <param name="input">The URL, relative to the document's base, or a request.</param>
    /// <param name="init">The optional settings of the request.</param>
    [DomName("fetch")]
    public static async Task<Response> Fetch(this IWindow window, Object input, FetchOptions? init = null)
    {
        var request = new FetchRequest(window, input, init!);
        var signal = request.Signal;
        signal.ThrowIfAborted();

        var address = new Url(request.Url);
        var requester = window.Document?.Context?.GetServices<IRequester>().FirstOrDefault(r => r.SupportsProtocol(address.Scheme));

        if (requester is null)
        {
            throw new System.Net.Http.HttpRequestException($"No requester fetches '{address.Href}'.");
        }

        // Only a method's name is taken, not a number or a list that Enum.TryParse would accept.
        if (!Enum.TryParse<HttpMethod>(request.Method, true, out var method) || !method.ToString().Equals(request.Method, StringComparison.OrdinalIgnoreCase))
        {
            throw new NotSupportedException($"The method '{request.Method}' is not supported.");
        }

        // Building the options takes the request's body, so the request counts as used.
        var options = request.ToOptions();
        var message = new Request
        {
            Address = address,
            Method = method,
            Content = options.Body is Byte[] body ? new MemoryStream(body, false) : null,
        };

        foreach (var entry in options.Headers!.Entries())
        {
            message.Headers[entry[0]] = entry[1];
        }

        if (options.MimeType is not null && !message.Headers.ContainsKey(HeaderNames.ContentType))
        {
            message.Headers[HeaderNames.ContentType] = options.MimeType;
        }

        using var cancel = new CancellationTokenSource();
        Action abort = cancel.Cancel;
        signal.OnAbort(abort);
        IResponse? response;

        try
        {
            response = await requester.RequestAsync(message, cancel.Token).ConfigureAwait(false);
        }
        catch (OperationCanceledException) when (signal.IsAborted)
        {
            throw signal.CreateException();
        }
        finally
        {
            signal.RemoveOnAbort(abort);
        }

        // A response of status 0 is a network error; it carries its cause if the requester gave one.
        if (response is null || response.StatusCode == 0)
        {
            throw new System.Net.Http.HttpRequestException($"The fetch of '{address.Href}' failed.", NetworkFailures.Get(response));
        }

        var isRedirected = response.Address is not null && response.Address.Href != address.Href;
        return new Response(response, isRedirected, signal);
    }
}
