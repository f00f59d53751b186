using AngleSharp.Io;
using System.Threading.Tasks;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the interface of a platform provided scheduling system which is
    /// used by the background sync managers provided with the background sync
    /// provider-factories.
    /// </summary>
    /// <remarks>
    /// Implementations are responsible for sync event dispatching and for the
    /// firm requirements of the specification: the scheduler must not fire a
    /// task earlier than requested and a task must not be fired if the time
    /// to fire has already elapsed, for instance because DispatchAsync has not
    /// resolved before the task is due.
    /// </remarks>
    public interface ISyncPlatform
    {
        /// <summary>
        /// Schedules the task according to its minInterval and its state. A
        /// pending task may be rescheduled after it has been canceled.
        /// </summary>
        /// <param name="task">The task to schedule.</param>
        /// <returns>The returned task.</returns>
        Task ScheduleAsync(SyncTask task);

        /// <summary>
        /// Cancels the task if it is currently known to the scheduler.
        /// </summary>
        /// <param name="task">The task to cancel.</param>
        /// <returns>The returned task.</returns>
        Task CancelAsync(SyncTask task);

        /// <summary>
        /// Dispatches the sync event of the task to the service worker with
        /// any platform specific mechanism. Throwing an exception counts as
        /// an unsuccessful attempt.
        /// </summary>
        /// <param name="worker">The service worker which receives the event.</param>
        /// <param name="task">The task which is fired.</param>
        /// <returns>The returned task.</returns>
        Task DispatchAsync(ServiceWorker worker, SyncTask task);
    }
}
