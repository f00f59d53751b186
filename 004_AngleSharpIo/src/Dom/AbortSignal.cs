using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Represents the AbortSignal API.
    /// </summary>
    [DomName("AbortSignal")]
    [DomExposed("Window")]
    [DomExposed("Worker")]
    public sealed class AbortSignal : EventTarget, IAbortSignal
    {
        #region Fields

        /// <summary>
        /// Key under which a non-exception reason is attached to the thrown DomException.
        /// </summary>
        private const String ScriptValueKey = "AngleSharp.ScriptValue";
        private readonly List<Action> _algorithms = new List<Action>();

        #endregion

        #region Constructor

        internal AbortSignal()
        {
        }

        #endregion

        #region Events

        /// <summary>
        /// Gets or sets the listener that is called once the request is aborted.
        /// </summary>
        [DomName("onabort")]
        public event DomEventHandler Aborted
        {
            add => AddEventListener(EventNames.Abort, value, false);
            remove => RemoveEventListener(EventNames.Abort, value, false);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets if the signal object is aborted.
        /// </summary>
        [DomName("aborted")]
        public Boolean IsAborted { get; private set; }

        /// <summary>
        /// Gets the reason of the abort action, or undefined.
        /// </summary>
        [DomName("reason")]
        public Object? Reason { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a signal that is aborted with the provided reason.
        /// </summary>
        /// <param name="reason">The optional reason.</param>
        /// <returns>The aborted signal.</returns>
        [DomName("abort")]
        public static AbortSignal Abort(Object? reason = null)
        {
            var signal = new AbortSignal();
            // Already aborted before anyone can listen, so no algorithms run and no abort event
            // fires.
            signal.SetAborted(reason);
            return signal;
        }

        /// <summary>
        /// Returns a signal that is aborted, if the operation that is taking
        /// too long was not finished in the given number of milliseconds.
        /// </summary>
        /// <param name="window">The window that provides the timers.</param>
        /// <param name="milliseconds">The requested timeout in milliseconds.</param>
        /// <returns>The signal that will be aborted after the timeout.</returns>
        [DomName("timeout")]
        public static AbortSignal Timeout(IWindow window, Int32 milliseconds)
        {
            var signal = new AbortSignal();

            ((IWindowTimers)window).SetTimeout(_ =>
            {
                // The timer fires on the window's own timers; SignalAbort ignores it if the signal
                // was aborted earlier.
                signal.SignalAbort(new DomException(DomError.Timeout));
            }, milliseconds);

            return signal;
        }

        /// <summary>
        /// Returns a signal that is aborted, once any of the given signals is aborted.
        /// If one of the signals is already aborted, the returned signal is directly aborted.
        /// </summary>
        /// <param name="signals">The array of signals.</param>
        /// <returns>The resulting signal.</returns>
        [DomName("any")]
        public static AbortSignal Any(AbortSignal[] signals)
        {
            var signal = new AbortSignal();

            foreach (var source in signals ?? Array.Empty<AbortSignal>())
            {
                // The first signal that is already aborted settles the result with its reason, and
                // no listeners are added.
                if (source.IsAborted)
                {
                    signal.SetAborted(source.Reason);
                    return signal;
                }
            }

            foreach (var source in signals ?? Array.Empty<AbortSignal>())
            {
                // Each source aborts the combined signal with its own reason; only the first to
                // fire counts, as later calls are ignored.
                source.OnAbort(() => signal.SignalAbort(source.Reason));
            }

            return signal;
        }

        /// <summary>
        /// Throws the exception that describes the aborted state.
        /// </summary>
        [DomName("throwIfAborted")]
        public void ThrowIfAborted()
        {
            if (IsAborted)
            {
                throw CreateException();
            }
        }

        internal void OnAbort(Action algorithm)
        {
            _algorithms.Add(algorithm);
        }

        internal void RemoveOnAbort(Action algorithm)
        {
            _algorithms.Remove(algorithm);
        }

        internal Exception CreateException()
        {
            // An exception reason is thrown as-is; any other reason is wrapped in an AbortError.
            return Reason as Exception ?? new DomException(DomError.Abort)
            {
                Data = { [ScriptValueKey] = Reason }
            };
        }

        internal void SignalAbort(Object? reason)
        {
            // Aborting is one-way and runs once; repeat calls change neither the reason nor fire
            // the event again.
            if (!IsAborted)
            {
                SetAborted(reason);

                // Iterates a copy, so algorithms may add or remove registrations while running.
                foreach (var algorithm in _algorithms.ToArray())
                {
                    algorithm();
                }

                _algorithms.Clear();
                // Algorithms run before listeners see the abort event.
                this.FireSimpleEvent(EventNames.Abort);
            }
        }

        private void SetAborted(Object? reason)
        {
            IsAborted = true;
            // A null reason becomes an AbortError, so Reason is never null once aborted.
            Reason = reason ?? new DomException(DomError.Abort);
        }

        #endregion
    }
}
