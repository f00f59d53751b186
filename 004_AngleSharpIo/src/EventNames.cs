namespace AngleSharp.Dom
{
    using System;

    /// <summary>
    /// The names of the events that the Io types fire.
    /// </summary>
    public static class EventNames
    {
        /// <summary>
        /// The abort event.
        /// </summary>
        public static readonly String Abort = "abort";

        /// <summary>
        /// The error event.
        /// </summary>
        public static readonly String Error = "error";

        /// <summary>
        /// The message event.
        /// </summary>
        public static readonly String Message = "message";
    }
}
