namespace AngleSharp.Browser;

using System;
using System.Threading;

/// <summary>
/// The event loop of a browsing context, on which scripts run.
/// </summary>
public interface IEventLoop
{
    /// <summary>
    /// Queues the action as a task of the given priority.
    /// </summary>
    /// <param name="action">The action, given a token that tells if the loop stops.</param>
    /// <param name="priority">The priority of the task.</param>
    void Enqueue(Action<CancellationToken> action, TaskPriority priority);
}
