namespace AngleSharp.Browser
{
    using System;

    /// <summary>
    /// Helpers for queuing on an event loop.
    /// </summary>
    public static class EventLoopExtensions
    {
        /// <summary>
        /// Queues an action that needs no token.
        /// </summary>
        /// <param name="loop">The event loop.</param>
        /// <param name="action">The action to run.</param>
        /// <param name="priority">The priority of the task.</param>
        public static void Enqueue(this IEventLoop loop, Action action, TaskPriority priority = TaskPriority.Normal) =>
            loop.Enqueue(_ => action(), priority);
    }
}
