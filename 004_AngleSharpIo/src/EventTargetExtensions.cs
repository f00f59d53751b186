namespace AngleSharp.Dom
{
    using AngleSharp.Dom.Events;
    using System;

    /// <summary>
    /// Helpers for firing events on a target.
    /// </summary>
    public static class EventTargetExtensions
    {
        /// <summary>
        /// Fires a trusted event of the given name, without data, on the target.
        /// </summary>
        /// <param name="target">The target of the event.</param>
        /// <param name="eventName">The name of the event.</param>
        /// <param name="bubble">If the event bubbles.</param>
        /// <param name="cancelable">If the event can be cancelled.</param>
        /// <returns>False if a listener cancelled the event, else true.</returns>
        public static Boolean FireSimpleEvent(this EventTarget target, String eventName, Boolean bubble = false, Boolean cancelable = false) =>
            target.Dispatch(new Event(eventName, bubble, cancelable) { IsTrusted = true });
    }
}
