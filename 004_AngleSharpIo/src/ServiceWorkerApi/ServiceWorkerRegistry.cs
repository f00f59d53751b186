/*
 * Keeps the table of service worker registrations keyed by scope URL text and runs register,
 * update and unregister jobs one at a time through a single-slot semaphore. Each new worker is
 * driven through the installing, installed, activating and activated states by the platform.
 * Clients and requests are routed by longest-prefix scope matching. Activation completes the
 * pending ready waiters whose client URL now matches the registration, and signals the containers
 * controlled by the new worker. Containers are held weakly, so tracking them does not keep them
 * alive.
 */
namespace AngleSharp.Io.ServiceWorkerApi
{
    using AngleSharp;
    using AngleSharp.Dom;
    using AngleSharp.Io.Dom;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// The browsing context's service worker registration table.
    /// </summary>
    public sealed class ServiceWorkerRegistry
    {
        private readonly IServiceWorkerPlatform _platform;
        /// <summary>
        /// Keyed by the scope Href with ordinal comparison; every access locks this dictionary,
        /// because Match, Find and DeliverPushAsync can run outside the job semaphore.
        /// </summary>
        private readonly Dictionary<String, ServiceWorkerRegistration> _registrations;
        /// <summary>
        /// Pending ready promises, guarded by locking the list itself; this lock is always taken
        /// before the registration lock, never the reverse.
        /// </summary>
        private readonly List<ReadyWaiter> _readyWaiters;
        private readonly List<WeakReference<ServiceWorkerContainer>> _containers;
        /// <summary>
        /// Capacity one means only one register, update or unregister job runs at a time, so
        /// installs never overlap.
        /// </summary>
        private readonly SemaphoreSlim _jobs;

        /// <summary>
        /// Creates the registration table for the given platform.
        /// </summary>
        public ServiceWorkerRegistry(IServiceWorkerPlatform platform)
        {
            _platform = platform ?? throw new ArgumentNullException(nameof(platform));
            _registrations = new Dictionary<String, ServiceWorkerRegistration>(StringComparer.Ordinal);
            _readyWaiters = new List<ReadyWaiter>();
            _containers = new List<WeakReference<ServiceWorkerContainer>>();
            _jobs = new SemaphoreSlim(1, 1);
        }

        /// <summary>
        /// Gets the underlying platform which executes worker scripts.
        /// </summary>
        public IServiceWorkerPlatform Platform => _platform;

        /// <summary>
        /// Gets or sets the platform which services sync events.
        /// </summary>
        public ISyncPlatform SyncPlatform { get; set; }

        /// <summary>
        /// Gets or sets the platform which services push events.
        /// </summary>
        public IPushPlatform PushPlatform { get; set; }

        /// <summary>
        /// Gets or sets the source from which workers inherit policy delegations.
        /// </summary>
        public IPermissionPolicy PermissionPolicy { get; set; }

        /// <summary>
        /// Registers a service worker or returns the registration already present in the scope.
        /// </summary>
        /// <param name="scriptUrl">The absolute script URL.</param>
        /// <param name="scopeUrl">The inclusive scope URL.</param>
        /// <param name="type">The worker type.</param>
        /// <param name="updateViaCache">Whether requests use the HTTP cache.</param>
        public async Task<ServiceWorkerRegistration> RegisterAsync(Url scriptUrl, Url scopeUrl, WorkerType type = WorkerType.Classic, ServiceWorkerUpdateViaCache updateViaCache = ServiceWorkerUpdateViaCache.Imports)
        {
            if (scriptUrl is null) throw new ArgumentNullException(nameof(scriptUrl));
            if (scopeUrl is null) throw new ArgumentNullException(nameof(scopeUrl));
            // Waits without a cancellation token; the release in finally covers every path after
            // this point, including the early return for an unchanged worker.
            await _jobs.WaitAsync().ConfigureAwait(false);

            try
            {
                var scope = scopeUrl.Href;
                var script = scriptUrl.Href;
                var registration = Find(scope);
                var worker = registration?.NewestWorker;

                // The same script href and worker type as the newest worker means no new install.
                // The registration is non-null here because worker was read from it.
                if (worker?.ScriptUrl == script && worker.Type == type)
                {
                    // A change of cache mode alone triggers a platform update check, which
                    // installs a fresh worker only if the platform reports a change.
                    if (registration.UpdateViaCache != updateViaCache)
                    {
                        registration.UpdateViaCache = updateViaCache;
                        await UpdateIfChangedAsync(registration, worker).ConfigureAwait(false);
                    }

                    return registration;
                }

                if (registration is null)
                {
                    // Stored before installing, so Find and Match already see it during the
                    // install; a failed install removes it again if it has no newest worker.
                    registration = new ServiceWorkerRegistration(this, scope);
                    lock (_registrations) _registrations[scope] = registration;
                }

                registration.UpdateViaCache = updateViaCache;
                // Reached for a new scope and also for an existing scope whose script or type
                // differs, which replaces the worker through a full install.
                await InstallAsync(registration, new ServiceWorker(registration, script, type)).ConfigureAwait(false);
                return registration;
            }
            finally
            {
                _jobs.Release();
            }
        }

        /// <summary>
        /// Finds the longest matching registration scope for a client URL.
        /// </summary>
        public ServiceWorkerRegistration Match(Url url)
        {
            if (url is null)
            {
                return null;
            }

            var href = url.Href;
            ServiceWorkerRegistration best = null;

            lock (_registrations)
            {
                foreach (var registration in _registrations.Values)
                {
                    if (!href.StartsWith(registration.Scope, StringComparison.Ordinal))
                    {
                        continue;
                    }

                    if (best is null || registration.Scope.Length > best.Scope.Length)
                    {
                        best = registration;
                    }
                }
            }

            return best;
        }

        /// <summary>
        /// Gets all registrations of an origin, sorted by scope URL.
        /// </summary>
        public ServiceWorkerRegistration[] GetRegistrations(String origin)
        {
            lock (_registrations)
            {
                // Origins are compared as exact text after reparsing each scope, and ordinal
                // ordering makes the result independent of dictionary order.
                return _registrations.Values
                    .Where(registration => new Url(registration.Scope).Origin == origin)
                    .OrderBy(registration => registration.Scope, StringComparer.Ordinal)
                    .ToArray();
            }
        }

        /// <summary>
        /// Posts a message to active clients attached to a worker.
        /// </summary>
        public Int32 PostMessageToClients(ServiceWorker source, Object message)
        {
            if (source is null) throw new ArgumentNullException(nameof(source));
            // Only containers whose controller is this exact worker instance receive the message;
            // the return value counts them, so zero means no client was reached.
            var containers = GetContainers().Where(container => ReferenceEquals(container.Controller, source)).ToArray();

            foreach (var container in containers)
            {
                container.Receive(source, message);
            }

            return containers.Length;
        }

        /// <summary>
        /// Delivers a push message to the matching active worker.
        /// </summary>
        public async Task<Boolean> DeliverPushAsync(String endpoint, Byte[] data)
        {
            ServiceWorkerRegistration[] snapshot;

            // The values are copied under the lock so that HasPushEndpoint and the dispatch run
            // unlocked. If several registrations claim the endpoint, the first in the snapshot
            // wins.
            lock (_registrations) snapshot = _registrations.Values.ToArray();
            var registration = snapshot.FirstOrDefault(item => item.HasPushEndpoint(endpoint));
            var worker = registration?.Active;

            // This covers a missing registration, a missing active worker and an active worker not
            // yet activated; each returns false without dispatching.
            if (worker?.State != ServiceWorkerState.Activated)
            {
                return false;
            }

            // A null payload is passed on as null rather than being wrapped in message data.
            await registration.DispatchPushAsync(worker, data is null ? null : new PushMessageData(data)).ConfigureAwait(false);
            return true;
        }

        internal void Attach(IBrowsingContext context)
        {
            // The compound assignment keeps any platform already set and only fills gaps from the
            // context's services.
            SyncPlatform ??= context.GetService<ISyncPlatform>();
            PushPlatform ??= context.GetService<IPushPlatform>();
            PermissionPolicy ??= context.GetService<IPermissionPolicy>();
        }

        internal void Track(ServiceWorkerContainer container)
        {
            lock (_containers)
            {
                // Entries whose container has been collected are pruned before the new one is
                // added, so dead references do not pile up.
                _containers.RemoveAll(reference => !reference.TryGetTarget(out _));
                _containers.Add(new WeakReference<ServiceWorkerContainer>(container));
            }
        }

        internal Task<ServiceWorkerRegistration> WaitForActiveAsync(Url clientUrl)
        {
            // The check and the enqueue happen under the same lock that NotifyActivated takes, so
            // an activation cannot fall between them and leave the waiter pending.
            lock (_readyWaiters)
            {
                var existing = Match(clientUrl);

                // An already activated registration resolves at once. Otherwise the waiter stays
                // queued, with no timeout, until an activation whose registration matches its URL.
                if (existing?.Active?.State == ServiceWorkerState.Activated)
                {
                    return Task.FromResult(existing);
                }

                var waiter = new ReadyWaiter(clientUrl);
                _readyWaiters.Add(waiter);
                return waiter.Completion.Task;
            }
        }

        internal async Task<ServiceWorkerRegistration> UpdateAsync(ServiceWorkerRegistration registration)
        {
            await _jobs.WaitAsync().ConfigureAwait(false);

            try
            {
                var worker = registration.NewestWorker;

                // Rejects a registration with no worker, or one that is no longer the instance
                // stored for its scope, as after unregistering.
                if (worker is null || !ReferenceEquals(Find(registration.Scope), registration))
                {
                    throw new DomException(DomError.InvalidState);
                }

                await UpdateIfChangedAsync(registration, worker).ConfigureAwait(false);
                return registration;
            }
            finally
            {
                _jobs.Release();
            }
        }

        internal async Task<Boolean> UnregisterAsync(ServiceWorkerRegistration registration)
        {
            await _jobs.WaitAsync().ConfigureAwait(false);

            try
            {
                // Remove succeeds only for the exact stored instance, so a second unregister, or
                // one on a replaced registration, returns false without touching workers.
                if (!Remove(registration))
                {
                    return false;
                }

                // Every occupied slot goes redundant before the slots are cleared and the
                // registration's features are terminated.
                foreach (var worker in new[] { registration.Installing, registration.Waiting, registration.Active })
                {
                    worker?.SetState(ServiceWorkerState.Redundant);
                }

                registration.Installing = null;
                registration.Waiting = null;
                registration.Active = null;
                await registration.TerminateFeaturesAsync().ConfigureAwait(false);
                return true;
            }
            finally
            {
                _jobs.Release();
            }
        }

        private async Task UpdateIfChangedAsync(ServiceWorkerRegistration registration, ServiceWorker newest)
        {
            // The platform decides whether the script changed; if it did not, the registration
            // keeps its current workers.
            if (await _platform.CheckForUpdateAsync(newest).ConfigureAwait(false))
            {
                // A new worker object with the same script URL and type goes through the full
                // install path.
                await InstallAsync(registration, new ServiceWorker(registration, newest.ScriptUrl, newest.Type)).ConfigureAwait(false);
            }
        }

        private async Task InstallAsync(ServiceWorkerRegistration registration, ServiceWorker worker)
        {
            // Set before the update-found event is raised, so handlers see the new installing
            // worker.
            registration.Installing = worker;
            worker.SetState(ServiceWorkerState.Installing);
            registration.RaiseUpdateFound();

            try
            {
                await _platform.InstallAsync(worker).ConfigureAwait(false);
            }
            catch
            {
                // On install failure the worker is cleared and marked redundant, and the exception
                // is not rethrown, so RegisterAsync still returns the registration.
                registration.Installing = null;
                worker.SetState(ServiceWorkerState.Redundant);

                if (registration.NewestWorker is null)
                {
                    Remove(registration);
                }

                return;
            }

            // The worker passes through the waiting slot only for a moment. It becomes active
            // straight after installing, and the previous active worker is made redundant before
            // the new one starts activating.
            registration.Installing = null;
            registration.Waiting = worker;
            worker.SetState(ServiceWorkerState.Installed);
            var previous = registration.Active;
            registration.Waiting = null;
            registration.Active = worker;
            previous?.SetState(ServiceWorkerState.Redundant);
            worker.SetState(ServiceWorkerState.Activating);

            try
            {
                await _platform.ActivateAsync(worker).ConfigureAwait(false);
            }
            catch
            {
            }

            worker.SetState(ServiceWorkerState.Activated);
            // Waiters and controller-change events fire only once the state is Activated, which is
            // the state that WaitForActiveAsync and DeliverPushAsync check.
            NotifyActivated(registration, worker);
        }

        private void NotifyActivated(ServiceWorkerRegistration registration, ServiceWorker worker)
        {
            var ready = new List<ReadyWaiter>();

            // Matching waiters are collected under the lock but completed after leaving it;
            // RunContinuationsAsynchronously in ReadyWaiter also keeps their continuations from
            // running inline here.
            lock (_readyWaiters)
            {
                foreach (var waiter in _readyWaiters)
                {
                    if (ReferenceEquals(Match(waiter.ClientUrl), registration))
                    {
                        ready.Add(waiter);
                    }
                }

                _readyWaiters.RemoveAll(ready.Contains);
            }

            foreach (var waiter in ready)
            {
                waiter.Completion.TrySetResult(registration);
            }

            // Only containers whose controller is already this worker instance get a
            // controller-change event.
            foreach (var container in GetContainers())
            {
                if (ReferenceEquals(container.Controller, worker))
                {
                    container.RaiseControllerChange();
                }
            }
        }

        private ServiceWorkerContainer[] GetContainers()
        {
            lock (_containers)
            {
                var result = new List<ServiceWorkerContainer>();

                foreach (var reference in _containers)
                {
                    if (reference.TryGetTarget(out var container))
                    {
                        result.Add(container);
                    }
                }

                return result.ToArray();
            }
        }

        private ServiceWorkerRegistration Find(String scope)
        {
            lock (_registrations) return _registrations.TryGetValue(scope, out var registration) ? registration : null;
        }

        private Boolean Remove(ServiceWorkerRegistration registration)
        {
            lock (_registrations)
            {
                // Identity is checked before removing, so a stale registration object cannot
                // delete a newer registration stored under the same scope.
                return _registrations.TryGetValue(registration.Scope, out var existing)
                    && ReferenceEquals(existing, registration)
                    && _registrations.Remove(registration.Scope);
            }
        }

        /// <summary>
        /// Pairs a client URL with its promise. The URL is matched again at each activation rather
        /// than bound to a registration up front.
        /// </summary>
        private sealed class ReadyWaiter
        {
            public ReadyWaiter(Url clientUrl)
            {
                ClientUrl = clientUrl;
                Completion = new TaskCompletionSource<ServiceWorkerRegistration>(TaskCreationOptions.RunContinuationsAsynchronously);
            }

            public Url ClientUrl { get; }

            public TaskCompletionSource<ServiceWorkerRegistration> Completion { get; }
        }
    }
}
