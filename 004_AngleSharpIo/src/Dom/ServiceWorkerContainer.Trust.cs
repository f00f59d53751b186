using AngleSharp.Dom;
using System;
using System.Net;

namespace AngleSharp.Io.Dom;

public sealed partial class ServiceWorkerContainer
{
    /// <summary>
    /// HTTPS, localhost names and loopback addresses count as trustworthy; plain HTTP elsewhere
    /// does not.
    /// </summary>
    internal static Boolean IsPotentiallyTrustworthy(Url? url)
    {
        if (url == null || url.IsInvalid || !IsHttp(url))
            return false;

        if (url.Scheme == ProtocolNames.Https)
            return true;

        // Brackets are stripped so IPv6 literals such as [::1] parse.
        var host = (url.HostName ?? String.Empty).Trim('[', ']');
        if (host.Equals("localhost", StringComparison.OrdinalIgnoreCase) ||
            host.EndsWith(".localhost", StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        return IPAddress.TryParse(host, out var ip) && IPAddress.IsLoopback(ip);
    }

    private static Boolean IsHttp(Url url)
    {
        return url.Scheme == ProtocolNames.Http || url.Scheme == ProtocolNames.Https;
    }
}
