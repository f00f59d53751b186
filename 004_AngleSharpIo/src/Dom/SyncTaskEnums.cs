namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the kinds of background sync tasks.
    /// </summary>
    public enum SyncTaskKind
    {
        /// <summary>
        /// The task is fired once and retried on failure.
        /// </summary>
        OneOff,

        /// <summary>
        /// The task is fired repeatedly after its minimum interval.
        /// </summary>
        Periodic,
    }

    /// <summary>
    /// Defines the states of a background sync task.
    /// </summary>
    enum SyncTaskState
    {
        /// <summary>
        /// The task waits to be fired.
        /// </summary>
        Pending,

        /// <summary>
        /// The sync event of the task is currently dispatched.
        /// </summary>
        Firing,

        /// <summary>
        /// The task was registered again while its event was dispatched.
        /// </summary>
        ReregisteredWhileFiring,

        /// <summary>
        /// The task has been removed from its list.
        /// </summary>
        Removed,
    }
}
