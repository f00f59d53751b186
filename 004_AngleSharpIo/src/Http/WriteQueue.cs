namespace AngleSharp.Io.Http
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// Runs the operations of one key one after another; different keys do not wait for each other.
    /// </summary>
    internal sealed class WriteQueue
    {
        private readonly Dictionary<String, Task> _tails = new(StringComparer.Ordinal);

        /// <summary>
        /// Runs the operation once the earlier ones of the key have ended, failed or not.
        /// </summary>
        public Task RunAsync(String key, Func<Task> operation)
        {
            lock (_tails)
            {
                _tails.TryGetValue(key, out var previous);
                var next = RunAfterAsync(previous, operation);
                _tails[key] = next;
                return next;
            }
        }

        private static async Task RunAfterAsync(Task? previous, Func<Task> operation)
        {
            if (previous != null)
            {
                // The earlier operation's failure belongs to its own caller.
                await previous.ContinueWith(_ => { }, TaskScheduler.Default).ConfigureAwait(false);
            }

            await operation().ConfigureAwait(false);
        }
    }
}
