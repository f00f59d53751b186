namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using AngleSharp.Io.PermissionsApi;
using System;
using System.Threading.Tasks;

/// <summary>
/// The push subscription of a service worker registration, kept by the push platform.
/// </summary>
[DomName("PushManager")]
public sealed class PushManager
{
    private readonly ServiceWorkerRegistration _registration;
    private readonly IPushPlatform _platform;
    private PushSubscription? _subscription;

    internal PushManager(ServiceWorkerRegistration registration, IPushPlatform platform)
    {
        _registration = registration;
        _platform = platform;
    }

    /// <summary>
    /// Subscribes the registration, which needs an active worker and the push permission; an
    /// existing subscription is returned when its options are the same.
    /// </summary>
    [DomName("subscribe")]
    public async Task<PushSubscription> Subscribe(PushSubscriptionOptionsInit? options = null)
    {
        var key = GetKey(options?.ApplicationServerKey);

        if (_registration.Active is null)
        {
            throw new DomException(DomError.InvalidState);
        }

        if (_registration.Permissions is { } permissions)
        {
            await permissions.EnsureGrantedAsync(PermissionNames.Push).ConfigureAwait(false);
        }

        if (_subscription is { } current)
        {
            var known = current.Options.ApplicationServerKey;
            return current.Options.UserVisibleOnly == (options?.UserVisibleOnly ?? false)
                && (known == key || (known is not null && key is not null && known.AsSpan().SequenceEqual(key)))
                ? current
                : throw new DomException(DomError.InvalidState);
        }

        var settings = new PushSubscriptionOptions(options?.UserVisibleOnly ?? false, key);
        var data = await _platform.SubscribeAsync(new Url(_registration.Scope).Origin, _registration.Scope, settings).ConfigureAwait(false);
        return _subscription = new PushSubscription(this, data, settings);
    }

    [DomName("getSubscription")]
    public Task<PushSubscription?> GetSubscription() => Task.FromResult(_subscription);

    /// <summary>
    /// The state of the push permission; granted without a permission policy.
    /// </summary>
    [DomName("permissionState")]
    public Task<PermissionState> GetPermissionState(PushSubscriptionOptionsInit? options = null) =>
        Task.FromResult(_registration.Permissions?.GetState(PermissionNames.Push) ?? PermissionState.Granted);

    internal async Task<Boolean> UnsubscribeAsync(PushSubscription subscription)
    {
        if (!ReferenceEquals(_subscription, subscription))
        {
            return false;
        }

        await _platform.UnsubscribeAsync(subscription).ConfigureAwait(false);
        _subscription = null;
        return true;
    }

    internal Boolean HasEndpoint(String endpoint) => endpoint is not null && _subscription?.Endpoint == endpoint;

    internal Task DispatchAsync(ServiceWorker worker, PushMessageData data) => _platform.DispatchAsync(worker, data);

    /// <summary>
    /// Ends the subscription with the registration.
    /// </summary>
    internal Task TerminateAsync()
    {
        var subscription = _subscription;
        _subscription = null;
        return subscription is null ? Task.CompletedTask : _platform.UnsubscribeAsync(subscription);
    }

    /// <summary>
    /// A key is given as base64url text or as bytes, and must be an uncompressed P-256 point.
    /// </summary>
    private static Byte[]? GetKey(Object? value)
    {
        Byte[]? key;

        try
        {
            key = value switch
            {
                null => null,
                String text => Base64Url.Decode(text),
                Byte[] bytes => (Byte[])bytes.Clone(),
                ArraySegment<Byte> segment => segment.ToArray(),
                _ => throw new DomException(DomError.InvalidAccess),
            };
        }
        catch (FormatException)
        {
            throw new DomException(DomError.InvalidCharacter);
        }

        return key is null || (key.Length == 65 && key[0] == 0x04) ? key : throw new DomException(DomError.InvalidAccess);
    }
}
