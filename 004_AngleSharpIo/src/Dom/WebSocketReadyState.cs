using AngleSharp.Attributes;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// State of the web socket connection. The states are capitalized due to
    /// compatibility.
    /// </summary>
    [DomName("WebSocket")]
    public enum WebSocketReadyState : ushort
    {
        /// <summary>
        /// Socket has been created. The connection is not yet open.
        /// </summary>
        [DomName("CONNECTING")]
        Connecting = 0,

        /// <summary>
        /// Connection is open.
        /// </summary>
        [DomName("OPEN")]
        Open = 1,

        /// <summary>
        /// Connection is in the process of closing.
        /// </summary>
        [DomName("CLOSING")]
        Closing = 2,

        /// <summary>
        /// Connection is closed or couldn't be opened.
        /// </summary>
        [DomName("CLOSED")]
        Closed = 3
    }
}
