namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Represents the views for the default and session storage.
    /// </summary>
    public sealed class StorageViews
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StorageViews"/> class.
        /// </summary>
        /// <param name="local">The local storage to use.</param>
        /// <param name="session">The session storage to use.</param>
        public StorageViews(ILocalStorage local, ISessionStorage session)
        {
            // Both views are stored exactly as passed; neither is checked for null.
            Local = local;
            Session = session;
        }

        /// <summary>
        /// Gets the view to the local storage.
        /// </summary>
        public ILocalStorage Local { get; }

        /// <summary>
        /// Gets the view to the session storage.
        /// </summary>
        public ISessionStorage Session { get; }
    }
}
