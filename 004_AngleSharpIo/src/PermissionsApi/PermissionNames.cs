namespace AngleSharp.Io.PermissionsApi
{
    using System;

    /// <summary>
    /// Well-known names of the specified browser permissions.
    /// </summary>
    public static class PermissionNames
    {
        /// <summary>
        /// Gets the name of the geolocation permission.
        /// </summary>
        public static readonly String Geolocation = "geolocation";

        /// <summary>
        /// Gets the name of the notification permission.
        /// </summary>
        public static readonly String Notifications = "notifications";

        /// <summary>
        /// Gets the name of the clipboard read permission.
        /// </summary>
        public static readonly String ClipboardRead = "clipboard-read";

        /// <summary>
        /// Gets the name of the clipboard write permission.
        /// </summary>
        public static readonly String ClipboardWrite = "clipboard-write";

        /// <summary>
        /// Gets the name of the persistent storage permission.
        /// </summary>
        public static readonly String PersistentStorage = "persistent-storage";

        /// <summary>
        /// Gets the name of the file system read permission.
        /// </summary>
        public static readonly String FileSystemRead = "file-system-read";

        /// <summary>
        /// Gets the name of the file system write permission.
        /// </summary>
        public static readonly String FileSystemWrite = "file-system-write";

        /// <summary>
        /// Gets the name of the background sync permission.
        /// </summary>
        public static readonly String BackgroundSync = "background-sync";

        /// <summary>
        /// Gets the name of the periodic background sync permission.
        /// </summary>
        public static readonly String PeriodicBackgroundSync = "periodic-background-sync";

        /// <summary>
        /// Gets the name of the push permission.
        /// </summary>
        public static readonly String Push = "push";

        /// <summary>
        /// Seeds the supported names of every new PermissionPolicy. A name missing from this list
        /// is rejected by Set until Register adds it.
        /// </summary>
        internal static readonly String[] All = new[]
        {
            Geolocation,
            Notifications,
            ClipboardRead,
            ClipboardWrite,
            PersistentStorage,
            FileSystemRead,
            FileSystemWrite,
            BackgroundSync,
            PeriodicBackgroundSync,
            Push,
        };
    }
}
