using AngleSharp.Attributes;
using System;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Represents the AbortController that holds an abort signal.
    /// </summary>
    [DomName("AbortController")]
    [DomExposed("Window")]
    [DomExposed("Worker")]
    public sealed class AbortController
    {
        /// <summary>
        /// Creates a new controller including a new abort signal.
        /// </summary>
        [DomConstructor]
        public AbortController()
        {
            // Every controller owns exactly one signal for its whole lifetime.
            Signal = new AbortSignal();
        }

        /// <summary>
        /// Gets the signal that is controlled by the controller.
        /// </summary>
        [DomName("signal")]
        public AbortSignal Signal { get; }

        /// <summary>
        /// Aborts the controlled signal, optionally providing a reason.
        /// </summary>
        /// <param name="reason">The reason, or undefined.</param>
        [DomName("abort")]
        public void Abort(Object? reason = null)
        {
            Signal.SignalAbort(reason);
        }
    }
}
