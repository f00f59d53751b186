/*
 * Models Web Locks: granted locks, request options and a process-wide registry of per-name queues.
 * LockRegistry maps a scope and then a lock name to one LockState, created on first use, so all
 * requests for that pair share one queue. Each request becomes a Holder whose Granted task
 * completes when GrantNext moves it from the FIFO waiting list into the held list. Callers pass
 * that Holder to Release to let later waiters in.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using AngleSharp.Attributes;
using AngleSharp.Browser.Dom;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Represents a granted Web Lock.
    /// </summary>
    [DomName("Lock")]
    public sealed class WebLock
    {
        private readonly String _scope;

        /// <summary>
        /// Null scope and name become empty strings, the same way LockRegistry keys them; mode is
        /// stored as given.
        /// </summary>
        internal WebLock(String scope, String name, String mode)
        {
            _scope = scope ?? String.Empty;
            Name = name ?? String.Empty;
            Mode = mode;
        }

        /// <summary>
        /// Gets the lock name.
        /// </summary>
        [DomName("name")]
        public String Name { get; }

        /// <summary>
        /// Gets the granted lock mode.
        /// </summary>
        [DomName("mode")]
        public String Mode { get; }

        internal String Scope
        {
            get { return _scope; }
        }
    }

    /// <summary>
    /// Represents options for a Web Lock request.
    /// </summary>
    [DomName("LockOptions")]
    public sealed class LockOptions
    {
        /// <summary>
        /// Gets or sets the requested lock mode.
        /// </summary>
        [DomName("mode")]
        public String Mode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether contention should fail instead of queue.
        /// </summary>
        [DomName("ifAvailable")]
        public Boolean? IfAvailable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether existing holders and pending requests should be released.
        /// </summary>
        [DomName("steal")]
        public Boolean? Steal { get; set; }

        /// <summary>
        /// Gets or sets an optional abort signal for a pending request.
        /// </summary>
        [DomName("signal")]
        public AbortSignal Signal { get; set; }
    }

    internal static class LockRegistry
    {
        /// <summary>
        /// Static, so lock state outlives any single navigator; the outer key is the scope and the
        /// inner key the lock name, both compared ordinally.
        /// </summary>
        private static readonly ConcurrentDictionary<String, ConcurrentDictionary<String, LockState>> Scopes =
            new ConcurrentDictionary<String, ConcurrentDictionary<String, LockState>>(StringComparer.Ordinal);

        public static LockState GetState(String scope, String name)
        {
            return Scopes
                .GetOrAdd(scope ?? String.Empty, _ => new ConcurrentDictionary<String, LockState>(StringComparer.Ordinal))
                .GetOrAdd(name ?? String.Empty, _ => new LockState());
        }

        public static IEnumerable<KeyValuePair<String, LockState>> GetStates(String scope)
        {
            // Returns the scope's live inner dictionary, or an empty sequence when nothing was
            // ever requested in that scope.
            return Scopes.TryGetValue(scope ?? String.Empty, out var states) ? states : Array.Empty<KeyValuePair<String, LockState>>();
        }
    }

    internal sealed class LockState
    {
        private readonly List<Holder> _held = new List<Holder>();
        private readonly LinkedList<Holder> _waiting = new LinkedList<Holder>();

        public Task<Holder> AcquireAsync(Boolean isShared, Boolean ifAvailable, Boolean steal, AbortSignal signal)
        {
            var holder = new Holder(isShared);

            lock (_held)
            {
                // Stealing empties the held list and puts the new request at the head, so the
                // GrantNext below grants it at once; a later Release of a dropped holder removes
                // nothing.
                if (steal)
                {
                    _held.Clear();
                    _waiting.AddFirst(holder);
                }
                else if (!ifAvailable || (_waiting.Count == 0 && CanHold(holder)))
                {
                    _waiting.AddLast(holder);
                }
                else
                {
                    return Task.FromResult<Holder>(null);
                }

                GrantNext();
            }

            // Without a signal, or when GrantNext already granted it, there is nothing to abort.
            if (signal == null || holder.Granted.IsCompleted)
            {
                return holder.Granted;
            }

            return WaitAsync(holder, signal);
        }

        public void Release(Holder holder)
        {
            lock (_held)
            {
                // Only a holder still in the held list triggers GrantNext, so releasing twice or
                // releasing a stolen holder has no effect.
                if (_held.Remove(holder))
                {
                    GrantNext();
                }
            }
        }

        public void Snapshot(Action<Boolean, Boolean> add)
        {
            lock (_held)
            {
                // Reports each held holder as (true, isShared), then each waiter in queue order as
                // (false, isShared), all under the lock so the picture is consistent.
                _held.ForEach(holder => add(true, holder.IsShared));

                foreach (var holder in _waiting)
                {
                    add(false, holder.IsShared);
                }
            }
        }

        private async Task<Holder> WaitAsync(Holder holder, AbortSignal signal)
        {
            Action abort = () =>
            {
                lock (_held)
                {
                    // Abort affects only a request still waiting; one already granted stays held.
                    // Removing a waiter may unblock those behind it, hence GrantNext.
                    if (_waiting.Remove(holder))
                    {
                        holder.Fail(signal.CreateException());
                        GrantNext();
                    }
                }
            };

            signal.OnAbort(abort);

            try
            {
                return await holder.Granted.ConfigureAwait(false);
            }
            finally
            {
                // Unregisters the handler whether the wait succeeded or failed, so a later abort
                // leaves this holder alone.
                signal.RemoveOnAbort(abort);
            }
        }

        private Boolean CanHold(Holder holder)
        {
            // Example: with two shared holders, a shared request fits and an exclusive one does
            // not; with nothing held, any request fits.
            return _held.Count == 0 || (holder.IsShared && _held.TrueForAll(m => m.IsShared));
        }

        private void GrantNext()
        {
            // Grants strictly from the head and stops at the first waiter that does not fit, so a
            // shared request queued behind a blocked exclusive one also waits.
            while (_waiting.Count > 0 && CanHold(_waiting.First.Value))
            {
                var holder = _waiting.First.Value;
                _waiting.RemoveFirst();
                _held.Add(holder);
                holder.Grant();
            }
        }

        internal sealed class Holder
        {
            /// <summary>
            /// Continuations run asynchronously because Grant and Fail are called while the state
            /// lock is held.
            /// </summary>
            private readonly TaskCompletionSource<Holder> _granted =
                new TaskCompletionSource<Holder>(TaskCreationOptions.RunContinuationsAsynchronously);

            public Holder(Boolean isShared)
            {
                IsShared = isShared;
            }

            public Boolean IsShared { get; }

            public Task<Holder> Granted
            {
                get { return _granted.Task; }
            }

            public void Grant()
            {
                _granted.TrySetResult(this);
            }

            public void Fail(Exception error)
            {
                _granted.TrySetException(error);
            }
        }
    }
}
