using AngleSharp.Attributes;
using AngleSharp.Css.Dom;
using System;

namespace AngleSharp.Dom
{
    /// <summary>
    /// Extensions for the MediaQueryList interface.
    /// </summary>
    [DomExposed("MediaQueryList")]
    public static class MediaQueryListExtensions
    {
        /// <summary>
        /// The DOM event name that both listener methods map to.
        /// </summary>
        private const String ChangeEvent = "change";

        /// <summary>
        /// Adds the callback as listener to the list.
        /// </summary>
        [DomName("addListener")]
        public static void AddListener(this IMediaQueryList list, DomEventHandler callback)
        {
            // Registers the callback for "change" events, the same as calling AddEventListener
            // with that name.
            list.AddEventListener(ChangeEvent, callback);
        }

        /// <summary>
        /// Removes the callback as listener to the list.
        /// </summary>
        [DomName("removeListener")]
        public static void RemoveListener(this IMediaQueryList list, DomEventHandler callback)
        {
            // Removes the callback only from "change" listeners, whichever method added it.
            list.RemoveEventListener(ChangeEvent, callback);
        }
    }
}
