namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using AngleSharp.Io.BackgroundSyncApi;
using AngleSharp.Io.PermissionsApi;
using System;
using System.Threading.Tasks;

/// <summary>
/// API for registering periodic background synchronization tasks.
/// </summary>
[DomName("PeriodicSyncManager")]
public sealed class PeriodicSyncManager
{
    private readonly SyncTaskList _tasks;

    internal PeriodicSyncManager(ServiceWorkerRegistration registration, ISyncPlatform platform)
    {
        _tasks = new SyncTaskList(registration, platform, SyncTaskKind.Periodic, PermissionNames.PeriodicBackgroundSync);
    }

    /// <summary>
    /// Registers a periodic task, or gives a registered one its new minimum interval.
    /// </summary>
    [DomName("register")]
    public Task Register(String tag, BackgroundSyncOptions? options = null) => _tasks.RegisterAsync(tag, options?.MinInterval ?? 0);

    [DomName("getTags")]
    public Task<String[]> GetTags() => Task.FromResult(_tasks.GetTags());

    [DomName("unregister")]
    public Task Unregister(String tag) => _tasks.UnregisterAsync(tag);

    internal Task TerminateAsync() => _tasks.TerminateAsync();
}

/// <summary>
/// The options of a periodic sync registration.
/// </summary>
[DomName("BackgroundSyncOptions")]
public sealed class BackgroundSyncOptions
{
    /// <summary>
    /// The minimum interval between two firings, in milliseconds.
    /// </summary>
    [DomName("minInterval")]
    public UInt64 MinInterval { get; set; }
}
