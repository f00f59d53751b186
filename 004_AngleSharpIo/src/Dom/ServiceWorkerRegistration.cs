namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using AngleSharp.Io.PermissionsApi;
using AngleSharp.Io.ServiceWorkerApi;
using System;
using System.Threading.Tasks;

/// <summary>
/// API that represents the service worker registration.
/// </summary>
[DomName("ServiceWorkerRegistration")]
public sealed class ServiceWorkerRegistration : EventTarget
{
    private readonly ServiceWorkerRegistry _registry;
    /// <summary>
    /// Private lock object guarding lazy creation of the sync, periodic sync and push managers, so
    /// each is created at most once per registration.
    /// </summary>
    private readonly Object _features;
    private SyncManager _sync;
    private PeriodicSyncManager _periodicSync;
    private PushManager _pushManager;

    internal ServiceWorkerRegistration(ServiceWorkerRegistry registry, String scope)
    {
        _registry = registry;
        _features = new Object();
        Scope = scope;
    }

    /// <summary>
    /// Gets the registration scope.
    /// </summary>
    [DomName("scope")]
    public String Scope { get; }

    /// <summary>
    /// Gets the update policy for byte-for-byte update checks.
    /// </summary>
    [DomName("updateViaCache")]
    public ServiceWorkerUpdateViaCache UpdateViaCache { get; internal set; }

    /// <summary>
    /// Gets the service worker in installing state.
    /// </summary>
    [DomName("installing")]
    public ServiceWorker Installing { get; internal set; }

    /// <summary>
    /// Gets the service worker in waiting state.
    /// </summary>
    [DomName("waiting")]
    public ServiceWorker Waiting { get; internal set; }

    /// <summary>
    /// Gets the service worker in active state.
    /// </summary>
    [DomName("active")]
    public ServiceWorker Active { get; internal set; }

    /// <summary>
    /// Gets the background sync manager for this registration, if available.
    /// </summary>
    [DomName("sync")]
    public SyncManager Sync
    {
        get
        {
            // The platform is read before taking the lock. A null platform returns null and caches
            // nothing, so a platform that appears later still gets a manager.
            var platform = _registry.SyncPlatform;

            if (platform is null)
            {
                return null;
            }

            lock (_features)
            {
                // Created once under the lock so concurrent readers share one instance. Later
                // calls keep the platform that was captured on first creation.
                return _sync ?? (_sync = new SyncManager(this, platform));
            }
        }
    }

    /// <summary>
    /// Gets the periodic background sync manager for this registration, if available.
    /// </summary>
    [DomName("periodicSync")]
    public PeriodicSyncManager PeriodicSync
    {
        get
        {
            var platform = _registry.SyncPlatform;

            if (platform is null)
            {
                return null;
            }

            lock (_features)
            {
                return _periodicSync ?? (_periodicSync = new PeriodicSyncManager(this, platform));
            }
        }
    }

    /// <summary>
    /// Gets the push subscription manager for this registration, if available.
    /// </summary>
    [DomName("pushManager")]
    public PushManager PushManager
    {
        get
        {
            var platform = _registry.PushPlatform;

            if (platform is null)
            {
                return null;
            }

            lock (_features)
            {
                return _pushManager ?? (_pushManager = new PushManager(this, platform));
            }
        }
    }

    /// <summary>
    /// Fires when a new service worker has started downloading.
    /// </summary>
    [DomName("onupdatefound")]
    public event DomEventHandler UpdateFound
    {
        add => AddEventListener(ServiceWorkerEventNames.UpdateFound, value);
        remove => RemoveEventListener(ServiceWorkerEventNames.UpdateFound, value);
    }

    /// <summary>
    /// Checks for updates to the script.
    /// </summary>
    [DomName("update")]
    public Task<ServiceWorkerRegistration> Update() => _registry.UpdateAsync(this);

    /// <summary>
    /// Unregisters the service worker registration.
    /// </summary>
    [DomName("unregister")]
    public Task<Boolean> Unregister() => _registry.UnregisterAsync(this);

    internal ServiceWorkerRegistry Registry => _registry;

    /// <summary>
    /// Picks the newest stage first: installing, then waiting, then active. Null when no worker is
    /// set.
    /// </summary>
    internal ServiceWorker NewestWorker => Installing ?? Waiting ?? Active;

    internal Permissions Permissions
    {
        get
        {
            var policy = _registry.PermissionPolicy;

            // Builds a new Permissions object on each access and resolves the origin from Scope
            // only when it is asked for. Null when the registry has no permission policy.
            return policy is not null
                ? new Permissions(policy, () => new Url(Scope).Origin)
                : null;
        }
    }

    internal Boolean HasPushEndpoint(String endpoint)
    {
        lock (_features)
        {
            // Reads the field directly instead of the property, so checking an endpoint never
            // creates a push manager. Returns false when none exists yet.
            return _pushManager?.HasEndpoint(endpoint) ?? false;
        }
    }

    /// <summary>
    /// Goes through the PushManager property, so a push manager is created on demand if the
    /// registry has a push platform.
    /// </summary>
    internal Task DispatchPushAsync(ServiceWorker worker, PushMessageData data) => PushManager.DispatchAsync(worker, data);

    internal async Task TerminateFeaturesAsync()
    {
        PeriodicSyncManager periodicSync;
        PushManager pushManager;
        SyncManager sync;

        // Takes a snapshot under the lock and awaits outside it, since a lock statement cannot
        // contain await. Managers created after the snapshot are not terminated here.
        lock (_features)
        {
            sync = _sync;
            periodicSync = _periodicSync;
            pushManager = _pushManager;
        }

        // Terminates in order: sync, periodic sync, then push. If one termination throws, the
        // later ones do not run.
        if (sync is not null)
        {
            await sync.TerminateAsync().ConfigureAwait(false);
        }

        if (periodicSync is not null)
        {
            await periodicSync.TerminateAsync().ConfigureAwait(false);
        }

        if (pushManager is not null)
        {
            await pushManager.TerminateAsync().ConfigureAwait(false);
        }
    }

    internal void RaiseUpdateFound() => Dispatch(new Event(ServiceWorkerEventNames.UpdateFound));
}
