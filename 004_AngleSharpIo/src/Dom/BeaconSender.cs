namespace AngleSharp.Io.Dom;

using AngleSharp.Dom;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Sends the data of navigator.sendBeacon as a POST through the context's requester, without
/// waiting for the response.
/// </summary>
internal static class BeaconSender
{
    /// <summary>
    /// Queues the POST and tells whether it was queued; a URL that is no http(s) URL throws.
    /// </summary>
    public static Boolean Send(IBrowsingContext? context, String url, Object? data)
    {
        var address = new Url(new Url(context?.Active?.BaseUri ?? "about:blank"), url);

        if (address.IsInvalid || (address.Scheme != ProtocolNames.Http && address.Scheme != ProtocolNames.Https))
        {
            throw new ArgumentException("The beacon needs an http or https URL.", nameof(url));
        }

        var requester = context?.GetServices<IRequester>().FirstOrDefault(r => r.SupportsProtocol(address.Scheme));

        if (requester is null)
        {
            return false;
        }

        var body = RequestBody.Serialize(data);
        var request = new Request { Address = address, Method = HttpMethod.Post, Content = body.Content };

        // As with fetch, a string body is UTF-8 text unless the serializer gives a type.
        if ((body.ContentType ?? (data is String ? "text/plain;charset=UTF-8" : null)) is { } type)
        {
            request.Headers[HeaderNames.ContentType] = type;
        }

        requester.RequestAsync(request, CancellationToken.None)
            .ContinueWith(task => task.Result.Dispose(), TaskContinuationOptions.OnlyOnRanToCompletion);
        return true;
    }
}
