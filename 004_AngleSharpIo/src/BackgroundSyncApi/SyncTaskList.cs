namespace AngleSharp.Io.BackgroundSyncApi
{
    using AngleSharp.Dom;
    using AngleSharp.Io.Dom;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// Holds the registered tasks of one registration and kind and performs
    /// registration, termination and dispatch. All access to the task list is
    /// serialized through a lock and platform calls are deferred until it is
    /// released.
    /// </summary>
    sealed class SyncTaskList
    {
        /// <summary>
        /// Cap for the retrial policy (if-necessary). The specification lets the
        /// user agent choose the exact limit; AngleSharp uses three attempts.
        /// </summary>
        const int MaxAttempts = 3;

        readonly ISyncPlatform _platform;
        readonly String _permission;
        readonly List<SyncTask> _tasks;

        public SyncTaskList(ServiceWorkerRegistration registration, ISyncPlatform platform, SyncTaskKind kind, String permission)
        {
            Registration = registration;
            Kind = kind;
            _platform = platform;
            _permission = permission;
            _tasks = new List<SyncTask>();
        }

        public ServiceWorkerRegistration Registration { get; }

        public SyncTaskKind Kind { get; }

        /// <summary>
        /// Registers (or re-registers) the task for the tag. Requires permission,
        /// an active worker and a trustworthy client.
        /// </summary>
        public async Task RegisterAsync(String tag, UInt64 minInterval)
        {
            // Only a potentially trustworthy scope may register; this check runs before the active
            // worker and permission checks, so an untrusted scope always fails with a security
            // error.
            if (!ServiceWorkerContainer.IsPotentiallyTrustworthy(new Url(Registration.Scope)))
            {
                throw new DomException(DomError.Security);
            }

            if (Registration.Active is null)
            {
                throw new DomException(DomError.InvalidState);
            }

            var permissions = Registration.Permissions;

            if (permissions is not null)
            {
                // Awaited before the lock is taken, so a pending permission prompt never holds the
                // task list.
                await permissions.EnsureGrantedAsync(_permission).ConfigureAwait(false);
            }

            // A null tag is stored and looked up as the empty tag, so null and "" name the same
            // task.
            var name = tag ?? String.Empty;
            SyncTask? created = null;
            SyncTask? rescheduled = null;

            lock (_tasks)
            {
                var task = Find(name);

                if (task is null)
                {
                    created = new SyncTask(this, name, minInterval);
                    _tasks.Add(created);
                }
                else if (Kind == SyncTaskKind.Periodic)
                {
                    // Re-registering a periodic task with an equal interval changes nothing; a new
                    // interval is only rescheduled at once when the task is pending, otherwise the
                    // next schedule after firing picks it up.
                    if (task.MinInterval != minInterval)
                    {
                        task.MinInterval = minInterval;
                        rescheduled = task.State == SyncTaskState.Pending ? task : null;
                    }
                }
                else if (task.State == SyncTaskState.Firing)
                {
                    // The marker makes FireAsync reset the retry counter and schedule the task
                    // again instead of removing it.
                    task.State = SyncTaskState.ReregisteredWhileFiring;
                }
            }

            // Platform calls happen after the lock is released, so a scheduler that calls back
            // into this list cannot deadlock.
            if (rescheduled is not null)
            {
                await _platform.CancelAsync(rescheduled).ConfigureAwait(false);
                await _platform.ScheduleAsync(rescheduled).ConfigureAwait(false);
            }
            else if (created is not null)
            {
                try
                {
                    await _platform.ScheduleAsync(created).ConfigureAwait(false);
                }
                catch
                {
                    // A task whose scheduling failed is taken out again, so a failed registration
                    // leaves no tag behind.
                    Remove(created);
                    throw;
                }
            }
        }

        public String[] GetTags()
        {
            lock (_tasks)
            {
                return _tasks.Select(task => task.Tag).ToArray();
            }
        }

        public async Task UnregisterAsync(String tag)
        {
            SyncTask? task;

            lock (_tasks)
            {
                task = Find(tag ?? String.Empty);
            }

            // Remove returns false if the task was already removed concurrently, so CancelAsync
            // runs at most once per task here.
            if (task is not null && Remove(task))
            {
                await _platform.CancelAsync(task).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Termination method of the worker, cancels all scheduled tasks of this
        /// list.
        /// </summary>
        public async Task TerminateAsync()
        {
            SyncTask[] tasks;

            lock (_tasks)
            {
                tasks = _tasks.ToArray();
            }

            // Remove is applied lazily per task; a cancel failure is swallowed so the remaining
            // tasks still get canceled.
            foreach (var task in tasks.Where(Remove))
            {
                try
                {
                    await _platform.CancelAsync(task).ConfigureAwait(false);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Dispatches the sync event of the task to the worker and applies the
        /// outcome to the task. Returns true if the event was dispatched
        /// successfully.
        /// </summary>
        public async Task<Boolean> FireAsync(SyncTask task)
        {
            var worker = Registration.Active;

            lock (_tasks)
            {
                // Only a pending task fires, and only while the active worker is activated; a task
                // firing twice or a removed task returns false without dispatching.
                if (task.State != SyncTaskState.Pending || worker?.State != ServiceWorkerState.Activated)
                {
                    return false;
                }

                task.State = SyncTaskState.Firing;
                // With MaxAttempts 3, a one-off task whose FailedAttempts is 2 is on its third
                // try; if that fails it is dropped rather than retried.
                task.LastChance = Kind == SyncTaskKind.OneOff && task.FailedAttempts >= MaxAttempts - 1;
            }

            var success = true;

            try
            {
                await _platform.DispatchAsync(worker!, task).ConfigureAwait(false);
            }
            catch
            {
                success = false;
            }

            var reschedule = false;

            lock (_tasks)
            {
                // Any other state here means the task was removed during dispatch and is neither
                // rescheduled nor counted.
                if (task.State == SyncTaskState.ReregisteredWhileFiring)
                {
                    // Re-registered while firing: the retry counter is reset
                    // and the task is scheduled again.
                    task.FailedAttempts = 0;
                    reschedule = true;
                }
                else if (task.State == SyncTaskState.Firing)
                {
                    task.FailedAttempts = success ? 0 : task.FailedAttempts + 1;
                    // Periodic tasks always reschedule; a one-off task reschedules only after a
                    // failure that was not its last chance.
                    reschedule = Kind == SyncTaskKind.Periodic || (!success && !task.LastChance);

                    if (!reschedule)
                    {
                        _tasks.Remove(task);
                        task.State = SyncTaskState.Removed;
                    }
                }

                if (reschedule)
                {
                    task.State = SyncTaskState.Pending;
                    task.LastChance = false;
                }
            }

            if (reschedule)
            {
                await _platform.ScheduleAsync(task).ConfigureAwait(false);
            }

            return success;
        }

        SyncTask? Find(String tag)
        {
            // Tags match case-sensitively by ordinal comparison.
            return _tasks.FirstOrDefault(task => String.Equals(task.Tag, tag, StringComparison.Ordinal));
        }

        /// <summary>
        /// Also marks the task removed even if it was no longer in the list, so a later FireAsync
        /// on it returns false.
        /// </summary>
        bool Remove(SyncTask task)
        {
            lock (_tasks)
            {
                task.State = SyncTaskState.Removed;
                return _tasks.Remove(task);
            }
        }
    }
}
