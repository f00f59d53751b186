// Stand-in for the background-sync scheduler of a user agent (ISyncPlatform of 004): this project
// has no scheduler that wakes service workers when the network is back or an interval is over.
// It records what is scheduled and lets its caller fire it; the sync event is a delegate.
namespace AngleSharp.Stubs;

using AngleSharp.Io.Dom;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

/// <summary>
/// A scheduler that keeps the scheduled tasks until its caller fires them.
/// </summary>
public sealed class RecordingSyncPlatform : ISyncPlatform
{
    private readonly List<SyncTask> _scheduled = new();

    /// <summary>
    /// Gets or sets the sync event of the worker; throwing counts as a failed sync.
    /// </summary>
    public Func<ServiceWorker, SyncTask, Task>? Dispatch { get; set; }

    /// <summary>
    /// Gets every call as "schedule tag", "cancel tag" or "dispatch tag".
    /// </summary>
    public List<String> Log { get; } = new();

    /// <summary>
    /// Gets the tags of the tasks scheduled now.
    /// </summary>
    public String[] Scheduled
    {
        get { lock (_scheduled) return _scheduled.Select(m => m.Tag).ToArray(); }
    }

    /// <summary>
    /// Fires the scheduled task of the tag, which leaves the schedule until its list schedules it
    /// again; false when none is scheduled or the sync failed.
    /// </summary>
    public Task<Boolean> FireAsync(String tag)
    {
        SyncTask? task;

        lock (_scheduled)
        {
            task = _scheduled.Find(m => m.Tag == tag);
            _scheduled.Remove(task!);
        }

        return task?.FireAsync() ?? Task.FromResult(false);
    }

    /// <inheritdoc />
    public Task ScheduleAsync(SyncTask task) => Record("schedule", task, () => _scheduled.Add(task));

    /// <inheritdoc />
    public Task CancelAsync(SyncTask task) => Record("cancel", task, () => _scheduled.Remove(task));

    /// <inheritdoc />
    public Task DispatchAsync(ServiceWorker worker, SyncTask task)
    {
        Record("dispatch", task, () => { });
        return Dispatch?.Invoke(worker, task) ?? Task.CompletedTask;
    }

    private Task Record(String what, SyncTask task, Action change)
    {
        lock (_scheduled)
        {
            Log.Add(what + " " + task.Tag);
            change();
        }

        return Task.CompletedTask;
    }
}
