// Stand-in for the event loop of a script engine (IEventLoop of 002): this project has no script
// engine, in which a page's script runs as one task. It runs its queued tasks in order on one
// thread of its own; one that throws is reported on the error output.
namespace AngleSharp.Stubs;

using AngleSharp.Browser;
using System;
using System.Collections.Concurrent;
using System.Threading;

/// <summary>
/// The plainest event loop: one thread that runs the queued tasks one after the other.
/// </summary>
public sealed class ScriptEventLoop : IEventLoop
{
    private readonly BlockingCollection<Action<CancellationToken>> _tasks = new();

    public ScriptEventLoop()
    {
        new Thread(() =>
        {
            foreach (var task in _tasks.GetConsumingEnumerable())
            {
                // A task that throws is reported and the loop goes on with the next, as a
                // script engine's loop does.
                try
                {
                    task(CancellationToken.None);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                }
            }
        }) { IsBackground = true, Name = "event loop" }.Start();
    }

    /// <inheritdoc />
    public void Enqueue(Action<CancellationToken> action, TaskPriority priority) => _tasks.Add(action);
}
