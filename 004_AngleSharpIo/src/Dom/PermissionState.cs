using AngleSharp.Attributes;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the state of a permission.
    /// </summary>
    [DomName("PermissionState")]
    [DomLiterals]
    public enum PermissionState
    {
        /// <summary>
        /// The action has already been granted by the user.
        /// </summary>
        [DomName("granted")]
        Granted,

        /// <summary>
        /// The action has already been refused by the user.
        /// </summary>
        [DomName("denied")]
        Denied,

        /// <summary>
        /// The user has not yet made a decision. The user will be prompted when
        /// the relevant action is called.
        /// </summary>
        [DomName("prompt")]
        Prompt,
    }
}
