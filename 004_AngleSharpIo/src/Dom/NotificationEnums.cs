using AngleSharp.Attributes;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the values of the notification permission.
    /// </summary>
    [DomName("NotificationPermission")]
    [DomLiterals]
    public enum NotificationPermission
    {
        /// <summary>
        /// The window can neither show notifications nor ask for permission.
        /// </summary>
        [DomName("default")]
        Default,

        /// <summary>
        /// The window should not show notifications because of missing permission.
        /// </summary>
        [DomName("denied")]
        Denied,

        /// <summary>
        /// The window may show notifications without further action.
        /// </summary>
        [DomName("granted")]
        Granted,
    }

    /// <summary>
    /// Defines the reading directions of a notification.
    /// </summary>
    [DomName("NotificationDirection")]
    [DomLiterals]
    public enum NotificationDirection
    {
        /// <summary>
        /// The direction should be chosen automatically according to the language.
        /// </summary>
        [DomName("auto")]
        Auto,

        /// <summary>
        /// The text reads from left to right.
        /// </summary>
        [DomName("ltr")]
        Ltr,

        /// <summary>
        /// The text reads from right to left.
        /// </summary>
        [DomName("rtl")]
        Rtl,
    }
}
