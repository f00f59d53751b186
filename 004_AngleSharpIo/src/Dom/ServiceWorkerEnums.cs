using AngleSharp.Attributes;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Describes the states of a service worker.
    /// </summary>
    [DomName("ServiceWorkerState")]
    [DomLiterals]
    public enum ServiceWorkerState
    {
        /// <summary>
        /// The script has been recognized, but the script has not been downloaded.
        /// </summary>
        [DomName("parsed")]
        Parsed,

        /// <summary>
        /// The install event has been dispatched.
        /// </summary>
        [DomName("installing")]
        Installing,

        /// <summary>
        /// The service worker has dispatched the install event successfully.
        /// </summary>
        [DomName("installed")]
        Installed,

        /// <summary>
        /// The activate event has been dispatched.
        /// </summary>
        [DomName("activating")]
        Activating,

        /// <summary>
        /// The service worker has dispatched the activate event successfully.
        /// </summary>
        [DomName("activated")]
        Activated,

        /// <summary>
        /// The service worker is no longer usable. A service worker becomes
        /// redundant when registered by a new one.
        /// </summary>
        [DomName("redundant")]
        Redundant,
    }

    /// <summary>
    /// Whether script files should be served from the HTTP cache before
    /// checking for updates. This affects update checks only, not the regular
    /// fetch handler logic.
    /// </summary>
    [DomName("ServiceWorkerUpdateViaCache")]
    [DomLiterals]
    public enum ServiceWorkerUpdateViaCache
    {
        /// <summary>
        /// Import statements (in order of dependencies) fetched when a service
        /// worker script is evaluated should be served from the HTTP cache.
        /// </summary>
        [DomName("imports")]
        Imports,

        /// <summary>
        /// All scripts fetched as part of service worker registration or
        /// updating should be served from the HTTP cache.
        /// </summary>
        [DomName("all")]
        All,

        /// <summary>
        /// No scripts fetched as part of service worker registration or
        /// updating should be served from the HTTP cache.
        /// </summary>
        [DomName("none")]
        None,
    }
}
