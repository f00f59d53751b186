namespace AngleSharp.Io.Dom
{
    using AngleSharp.Attributes;
    using AngleSharp.Dom.Events;
    using System;

    /// <summary>
    /// An event telling how far a read or a transfer has come.
    /// </summary>
    [DomName("ProgressEvent")]
    public class ProgressEvent : Event
    {
        /// <summary>
        /// Creates a new progress event.
        /// </summary>
        /// <param name="type">The type of the event.</param>
        /// <param name="bubbles">If the event goes up the tree.</param>
        /// <param name="cancelable">If the default action can be prevented.</param>
        /// <param name="lengthComputable">If the total is known.</param>
        /// <param name="loaded">The bytes done.</param>
        /// <param name="total">The bytes in all.</param>
        [DomConstructor]
        [DomInitDict(1)]
        public ProgressEvent(String type, Boolean bubbles = false, Boolean cancelable = false, Boolean lengthComputable = false, Int64 loaded = 0, Int64 total = 0)
            : base(type, bubbles, cancelable)
        {
            IsLengthComputable = lengthComputable;
            Loaded = loaded;
            Total = total;
        }

        /// <summary>
        /// Gets if the total is known.
        /// </summary>
        [DomName("lengthComputable")]
        public Boolean IsLengthComputable { get; }

        /// <summary>
        /// Gets the bytes done.
        /// </summary>
        [DomName("loaded")]
        public Int64 Loaded { get; }

        /// <summary>
        /// Gets the bytes in all.
        /// </summary>
        [DomName("total")]
        public Int64 Total { get; }
    }
}
