namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using AngleSharp.Io.BackgroundSyncApi;
using AngleSharp.Io.PermissionsApi;
using System;
using System.Threading.Tasks;

/// <summary>
/// API for registering background synchronization tasks.
/// </summary>
[DomName("SyncManager")]
public sealed class SyncManager
{
    private readonly SyncTaskList _tasks;

    internal SyncManager(ServiceWorkerRegistration registration, ISyncPlatform platform)
    {
        // One list of one-off tasks, gated by the background sync permission name. Register always
        // passes a minimum interval of zero.
        _tasks = new SyncTaskList(registration, platform, SyncTaskKind.OneOff, PermissionNames.BackgroundSync);
    }

    /// <summary>
    /// Registers a background synchronization task.
    /// </summary>
    [DomName("register")]
    public Task Register(String tag) => _tasks.RegisterAsync(tag, 0);

    /// <summary>
    /// Gets registered background synchronization task tags.
    /// </summary>
    [DomName("getTags")]
    public Task<String[]> GetTags() => Task.FromResult(_tasks.GetTags());

    /// <summary>
    /// Unregisters a background synchronization task.
    /// </summary>
    public Task Unregister(String tag) => _tasks.UnregisterAsync(tag);

    /// <summary>
    /// Ends all tasks in this manager's list when the owning registration tears down its features.
    /// </summary>
    internal Task TerminateAsync() => _tasks.TerminateAsync();
}

/// <summary>
/// Representation of a background synchronization task.
/// </summary>
public sealed class SyncTask
{
    /// <summary>
    /// Kind and Registration are read from this list, so every task in one list shares them.
    /// </summary>
    private readonly SyncTaskList _list;

    internal SyncTask(SyncTaskList list, String tag, UInt64 minInterval)
    {
        _list = list;
        Tag = tag;
        // Milliseconds; zero for tasks registered through SyncManager.
        MinInterval = minInterval;
    }

    /// <summary>
    /// Gets the sync tag.
    /// </summary>
    public String Tag { get; }

    /// <summary>
    /// Gets the task kind.
    /// </summary>
    public SyncTaskKind Kind => _list.Kind;

    /// <summary>
    /// Gets the owning service worker registration.
    /// </summary>
    public ServiceWorkerRegistration Registration => _list.Registration;

    /// <summary>
    /// Gets the requested minimum interval in milliseconds.
    /// </summary>
    public UInt64 MinInterval { get; internal set; }

    /// <summary>
    /// Gets a value indicating whether this is a last chance event.
    /// </summary>
    public Boolean LastChance { get; internal set; }

    /// <summary>
    /// Gets the number of failed dispatch attempts.
    /// </summary>
    internal Int32 FailedAttempts { get; set; }

    internal SyncTaskState State { get; set; }

    /// <summary>
    /// Fires the synchronization event.
    /// </summary>
    public Task<Boolean> FireAsync() => _list.FireAsync(this);
}
