using AngleSharp.Attributes;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AngleSharp.Io.Dom;

/// <summary>
/// An active push subscription.
/// </summary>
[DomName("PushSubscription")]
public sealed class PushSubscription
{
    private readonly PushManager _manager;
    private readonly byte[]? _p256dh;
    private readonly byte[]? _auth;

    /// <summary>
    /// The constructor is internal, so subscriptions come only from the push manager; the key
    /// arrays are kept as given and are never handed out directly.
    /// </summary>
    internal PushSubscription(
        PushManager manager,
        PushSubscriptionData data,
        PushSubscriptionOptions options)
    {
        _manager = manager;
        _p256dh = data.P256dh;
        _auth = data.Auth;
        Endpoint = data.Endpoint;
        ExpirationTime = data.ExpirationTime;
        Options = options;
    }

    /// <summary>
    /// The unique endpoint.
    /// </summary>
    [DomName("endpoint")]
    public String Endpoint { get; }

    /// <summary>
    /// The optional expiration time in milliseconds.
    /// </summary>
    [DomName("expirationTime")]
    public Double? ExpirationTime { get; }

    /// <summary>
    /// Returns the subscription options.
    /// </summary>
    [DomName("options")]
    public PushSubscriptionOptions Options { get; }

    /// <summary>
    /// Returns the client-generated P-256 public key or authentication secret.
    /// </summary>
    [DomName("getKey")]
    public Byte[]? GetKey(PushEncryptionKeyName name) => name switch
    {
        PushEncryptionKeyName.P256dh => (Byte[]?)_p256dh?.Clone(),
        PushEncryptionKeyName.Auth => (Byte[]?)_auth?.Clone(),
        _ => null
    };

    /// <summary>
    /// Unsubscribes from push messages.
    /// </summary>
    [DomName("unsubscribe")]
    public Task<Boolean> Unsubscribe() => _manager.UnsubscribeAsync(this);

    /// <summary>
    /// Returns the JSON representation.
    /// </summary>
    [DomName("toJSON")]
    public IDictionary<String, Object?> ToJson()
    {
        // Keys that were never supplied are left out of the map rather than written as null, so an
        // empty "keys" object means no keys.
        var keys = new Dictionary<String, Object?>(StringComparer.Ordinal);

        if (_p256dh != null)
            keys["p256dh"] = Base64Url.Encode(_p256dh);

        if (_auth != null)
            keys["auth"] = Base64Url.Encode(_auth);

        // Ordinal keys keep lookups exact; expirationTime stays null when the subscription has no
        // expiry.
        return new Dictionary<String, Object?>(StringComparer.Ordinal)
        {
            ["endpoint"] = Endpoint,
            ["expirationTime"] = ExpirationTime,
            ["keys"] = keys
        };
    }
}
