using AngleSharp.Attributes;
using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using AngleSharp.Io.ServiceWorkerApi;
using System;
using System.Net;
using System.Threading.Tasks;

namespace AngleSharp.Io.Dom;

/// <summary>
/// Represents the service worker container returned by navigator.serviceWorker.
/// </summary>
[DomName("ServiceWorkerContainer")]
public sealed class ServiceWorkerContainer : EventTarget
{
    private readonly ServiceWorkerRegistry _registry;
    private readonly Func<Url> _getClientUrl;

    /// <summary>
    /// Creates a container for one navigator.
    /// </summary>
    public ServiceWorkerContainer(ServiceWorkerRegistry registry, Func<Url> getClientUrl)
    {
        _registry = registry ?? throw new ArgumentNullException(nameof(registry));
        _getClientUrl = getClientUrl ?? throw new ArgumentNullException(nameof(getClientUrl));
        _registry.Track(this);
    }

    /// <summary>
    /// The service worker controlling the client, if any.
    /// </summary>
    [DomName("controller")]
    public ServiceWorker? Controller
    {
        get
        {
            var url = _getClientUrl();
            // Non-secure clients never see a controller, and only an activated worker counts.
            if (!IsPotentiallyTrustworthy(url))
                return null;

            var worker = _registry.Match(url)?.Active;
            return worker?.State == ServiceWorkerState.Activated ? worker : null;
        }
    }

    /// <summary>
    /// The client's active service worker registration.
    /// </summary>
    [DomName("ready")]
    public Task<ServiceWorkerRegistration> Ready
    {
        get
        {
            var url = _getClientUrl();
            // On an insecure page the task never completes, so awaiting it waits forever.
            if (!IsPotentiallyTrustworthy(url))
                return new TaskCompletionSource<ServiceWorkerRegistration>().Task;

            return _registry.WaitForActiveAsync(url);
        }
    }

    /// <summary>
    /// Raised when an active service worker takes control.
    /// </summary>
    [DomName("oncontrollerchange")]
    public event DomEventHandler? ControllerChanged
    {
        add => AddEventListener(ServiceWorkerEventNames.ControllerChange, value);
        remove => RemoveEventListener(ServiceWorkerEventNames.ControllerChange, value);
    }

    /// <summary>
    /// Raised when this browsing context receives a service worker message.
    /// </summary>
    [DomName("onmessage")]
    public event DomEventHandler? Message
    {
        add => AddEventListener(EventNames.Message, value);
        remove => RemoveEventListener(EventNames.Message, value);
    }

    /// <summary>
    /// Registers a worker with the default scope (./).
    /// </summary>
    [DomName("register")]
    public Task<ServiceWorkerRegistration> Register(String scriptUrl) =>
        Register(scriptUrl, null);

    /// <summary>
    /// Registers a worker with an optional scope and worker type.
    /// </summary>
    [DomName("register")]
    public async Task<ServiceWorkerRegistration> Register(
        String scriptUrl,
        ServiceWorkerRegistrationOptions? options)
    {
        var baseUrl = GetClientUrl();
        var scriptUri = ParseUrl(baseUrl, scriptUrl ?? String.Empty);
        // Without a scope, the scope is the script's own directory.
        var scopeUri = String.IsNullOrEmpty(options?.Scope)
            ? new Url(scriptUri, "./")
            : ParseUrl(baseUrl, options.Scope);

        // Script and scope must share the page's origin.
        if (scriptUri.Origin != baseUrl.Origin || scopeUri.Origin != baseUrl.Origin)
            throw new DomException(DomError.Security);

        var scriptDirectory = new Url(scriptUri, "./");
        // The scope must lie inside the script's directory; for /js/sw.js, /js/app/ passes and
        // /app/ fails.
        if (!scopeUri.PathName.StartsWith(scriptDirectory.PathName, StringComparison.Ordinal))
            throw new DomException(DomError.Security);

        var type = options?.Type ?? WorkerType.Classic;
        var updateViaCache = options?.UpdateViaCache ?? ServiceWorkerUpdateViaCache.Imports;
        return await _registry.RegisterAsync(scriptUri, scopeUri, type, updateViaCache)
            .ConfigureAwait(false);
    }

    /// <summary>
    /// Returns the registration for the current client URL, if any.
    /// </summary>
    [DomName("getRegistration")]
    public Task<ServiceWorkerRegistration?> GetRegistration() => GetRegistration(null);

    /// <summary>
    /// Returns the registration matching the URL, or the current client URL.
    /// </summary>
    [DomName("getRegistration")]
    public Task<ServiceWorkerRegistration?> GetRegistration(String? clientUrl)
    {
        var baseUrl = GetClientUrl();
        // An empty URL means the current client URL.
        var url = String.IsNullOrEmpty(clientUrl) ? baseUrl : ParseUrl(baseUrl, clientUrl!);
        if (url.Origin != baseUrl.Origin)
            throw new DomException(DomError.Security);

        return Task.FromResult(_registry.Match(url));
    }

    /// <summary>
    /// Returns all registrations in the current client's Storage Key.
    /// </summary>
    [DomName("getRegistrations")]
    public Task<ServiceWorkerRegistration[]> GetRegistrations()
    {
        var url = GetClientUrl();
        return Task.FromResult(_registry.GetRegistrations(url.Origin));
    }

    internal void RaiseControllerChange() =>
        Dispatch(new Event(ServiceWorkerEventNames.ControllerChange));

    internal void Receive(ServiceWorker source, Object? message)
    {
        var url = new Url(source.ScriptUrl);
        Dispatch(new MessageEvent(
            EventNames.Message,
            false,
            false,
            message,
            url.Origin,
            String.Empty,
            null,
            Array.Empty<IMessagePort>()));
    }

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

    private Url GetClientUrl()
    {
        var url = _getClientUrl();
        if (!IsPotentiallyTrustworthy(url))
            throw new DomException(DomError.Security);

        return url;
    }

    private static Url ParseUrl(Url baseUrl, String value)
    {
        var url = new Url(baseUrl, value);
        if (url.IsInvalid || !IsHttp(url))
            throw new InvalidOperationException("The URL must be a valid http or https URL.");

        // Escaped slashes or backslashes in the path are rejected so the scope prefix check cannot
        // be sidestepped.
        if (url.PathName.IndexOf("%2f", StringComparison.OrdinalIgnoreCase) >= 0 ||
            url.PathName.IndexOf("%5c", StringComparison.OrdinalIgnoreCase) >= 0)
        {
            throw new InvalidOperationException("The URL path must not contain an escaped slash or backslash.");
        }

        // Fragments are cleared so they do not affect matching.
        url.Fragment = null;
        return url;
    }

    private static Boolean IsHttp(Url url)
    {
        return url.Scheme == ProtocolNames.Http || url.Scheme == ProtocolNames.Https;
    }
}

/// <summary>
/// Represents options used while registering a worker.
/// </summary>
[DomName("RegistrationOptions")]
public sealed class ServiceWorkerRegistrationOptions
{
    /// <summary>
    /// The scope associated with the registration.
    /// </summary>
    [DomName("scope")]
    public String? Scope { get; set; }

    /// <summary>
    /// The loader type for the service worker script.
    /// </summary>
    [DomName("type")]
    public WorkerType Type { get; set; }

    /// <summary>
    /// Returns how imported scripts are cached.
    /// </summary>
    [DomName("updateViaCache")]
    public ServiceWorkerUpdateViaCache UpdateViaCache { get; set; }
}
