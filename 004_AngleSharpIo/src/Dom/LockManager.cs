namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

/// <summary>
/// Requests and queries the Web Locks of one storage scope; the locks live in the process-wide
/// LockRegistry, so every manager of the scope shares them.
/// </summary>
[DomName("LockManager")]
public sealed class LockManager
{
    private const String Exclusive = "exclusive";
    private const String Shared = "shared";
    private readonly String _scope;

    /// <summary>
    /// Creates the manager of the scope.
    /// </summary>
    /// <param name="scope">The scope key, see GetScopeKey.</param>
    public LockManager(String scope)
    {
        _scope = scope ?? String.Empty;
    }

    /// <summary>
    /// Requests an exclusive lock and runs the callback while it is held.
    /// </summary>
    [DomName("request")]
    public Task<Object?> Request(String name, Func<WebLock?, Task<Object?>> callback) => Request(name, null, callback);

    /// <summary>
    /// Requests a lock and runs the callback while it is held; the lock is released when the
    /// callback's task ends, and its result is the result of the request. With ifAvailable the
    /// callback gets null when the lock is not free at once.
    /// </summary>
    [DomName("request")]
    public async Task<Object?> Request(String name, LockOptions? options, Func<WebLock?, Task<Object?>> callback)
    {
        name ??= String.Empty;
        var mode = options?.Mode ?? Exclusive;
        var ifAvailable = options?.IfAvailable ?? false;
        var steal = options?.Steal ?? false;
        var signal = options?.Signal;

        if (mode != Exclusive && mode != Shared)
        {
            throw new ArgumentException("The mode must be exclusive or shared.", nameof(options));
        }

        if (name.StartsWith('-') || (steal && (ifAvailable || mode == Shared)) || (signal != null && (steal || ifAvailable)))
        {
            throw new DomException(DomError.NotSupported);
        }

        signal?.ThrowIfAborted();
        var state = LockRegistry.GetState(_scope, name);
        var holder = await state.AcquireAsync(mode == Shared, ifAvailable, steal, signal!).ConfigureAwait(false);

        if (holder is null)
        {
            return await callback(null).ConfigureAwait(false);
        }

        try
        {
            return await callback(new WebLock(_scope, name, mode)).ConfigureAwait(false);
        }
        finally
        {
            state.Release(holder);
        }
    }

    /// <summary>
    /// Gives the held and the pending locks of the scope.
    /// </summary>
    [DomName("query")]
    public Task<LockManagerSnapshot> Query()
    {
        var snapshot = new LockManagerSnapshot();

        foreach (var entry in LockRegistry.GetStates(_scope))
        {
            entry.Value.Snapshot((held, isShared) =>
                (held ? snapshot.Held : snapshot.Pending).Add(new LockInfo { Name = entry.Key, Mode = isShared ? Shared : Exclusive }));
        }

        return Task.FromResult(snapshot);
    }

    /// <summary>
    /// Gets the origin of the window's document, or an empty string for an opaque origin.
    /// </summary>
    /// <param name="window">The window.</param>
    public static String GetOrigin(IWindow? window)
    {
        var address = window?.Document?.Url;
        var origin = String.IsNullOrEmpty(address) ? null : new Url(address).Origin;
        return origin is null or "null" ? String.Empty : origin;
    }

    /// <summary>
    /// Gets the key of the lock scope of the context: the origin of its active document.
    /// </summary>
    /// <param name="context">The browsing context.</param>
    public static String GetScopeKey(IBrowsingContext context) => GetOrigin(context.Active?.DefaultView);
}

/// <summary>
/// The held and the pending locks of a scope.
/// </summary>
[DomName("LockManagerSnapshot")]
public sealed class LockManagerSnapshot
{
    /// <summary>
    /// Gets the held locks.
    /// </summary>
    [DomName("held")]
    public List<LockInfo> Held { get; } = new();

    /// <summary>
    /// Gets the requests that wait.
    /// </summary>
    [DomName("pending")]
    public List<LockInfo> Pending { get; } = new();
}

/// <summary>
/// A held or pending lock.
/// </summary>
[DomName("LockInfo")]
public sealed class LockInfo
{
    /// <summary>
    /// Gets the name of the lock.
    /// </summary>
    [DomName("name")]
    public String Name { get; init; } = String.Empty;

    /// <summary>
    /// Gets the mode, exclusive or shared.
    /// </summary>
    [DomName("mode")]
    public String Mode { get; init; } = String.Empty;
}
