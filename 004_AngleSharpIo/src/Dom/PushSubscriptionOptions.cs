using AngleSharp.Attributes;
using System;

namespace AngleSharp.Io.Dom;

/// <summary>
/// Represents the creation options of a push subscription.
/// </summary>
[DomName("PushSubscriptionOptionsInit")]
public sealed class PushSubscriptionOptionsInit
{
    /// <summary>
    /// If true, all messages are shown to the user.
    /// </summary>
    [DomName("userVisibleOnly")]
    public Boolean UserVisibleOnly { get; set; }

    /// <summary>
    /// The P-256 VAPID public key.
    /// </summary>
    [DomName("applicationServerKey")]
    public Object? ApplicationServerKey { get; set; }
}

/// <summary>
/// Represents the creation options of a push subscription.
/// </summary>
[DomName("PushSubscriptionOptions")]
public sealed class PushSubscriptionOptions
{
    /// <summary>
    /// Creates push subscription options.
    /// </summary>
    public PushSubscriptionOptions(Boolean userVisibleOnly, Byte[]? applicationServerKey)
    {
        // The key array is stored as passed, so later changes by the caller show through this
        // property.
        UserVisibleOnly = userVisibleOnly;
        ApplicationServerKey = applicationServerKey;
    }

    /// <summary>
    /// If true, all messages are shown to the user.
    /// </summary>
    [DomName("userVisibleOnly")]
    public Boolean UserVisibleOnly { get; }

    /// <summary>
    /// The application server key.
    /// </summary>
    [DomName("applicationServerKey")]
    public Byte[]? ApplicationServerKey { get; }
}
