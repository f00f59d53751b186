/*
 * Holds the platform, entry and permission set that derived handles share, and answers permission
 * queries for them. A handle without a permission set grants every mode. A Read request also
 * counts as granted when write is already granted. EnsureAccessAsync goes through
 * RequestPermission, so derived handles call it before platform access and get a NotAllowed
 * exception unless the result is Granted.
 */
namespace AngleSharp.Io.Dom
{
    using AngleSharp.Attributes;
    using AngleSharp.Dom;
    using AngleSharp.Io.PermissionsApi;
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Abstract representation of entries in the file system.
    /// </summary>
    [DomName("FileSystemHandle")]
    public abstract class FileSystemHandle
    {
        #region Constructor

        internal FileSystemHandle(IFileSystemPlatform platform, FileSystemEntry entry, Permissions permissions)
        {
            Platform = platform;
            Entry = entry;
            Permissions = permissions;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the user-facing name of the entry.
        /// </summary>
        [DomName("name")]
        public String Name => Entry.Name;

        /// <summary>
        /// Gets the kind of this handle.
        /// </summary>
        [DomName("kind")]
        public abstract FileSystemHandleKind Kind { get; }

        internal IFileSystemPlatform Platform { get; }

        internal FileSystemEntry Entry { get; }

        internal Permissions Permissions { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Checks whether the given handle points to the same entry.
        /// </summary>
        [DomName("isSameEntry")]
        public Task<Boolean> IsSameEntry(FileSystemHandle other)
        {
            // Handles match only when the kind is equal, they share the very same platform
            // instance, and the entry ids are ordinally equal; names are not compared.
            return Task.FromResult(other != null && other.Kind == Kind && ReferenceEquals(other.Platform, Platform) &&
                String.Equals(other.Entry.Id, Entry.Id, StringComparison.Ordinal));
        }

        /// <summary>
        /// Queries whether the application has already got the requested permission.
        /// </summary>
        [DomName("queryPermission")]
        public Task<PermissionState> QueryPermission(FileSystemHandlePermissionDescriptor descriptor = null)
        {
            var mode = descriptor?.Mode ?? FileSystemPermissionMode.Read;

            // The null check must come first, because IncludedInWrite reads Permissions. For
            // example, once the write permission is Granted, a Read query returns Granted without
            // looking up the read state.
            if (Permissions is null || IncludedInWrite(mode))
            {
                return Task.FromResult(PermissionState.Granted);
            }

            return Task.FromResult(Permissions.GetState(GetName(mode)));
        }

        /// <summary>
        /// Prompts the user to grant permission for accessing the handle.
        /// </summary>
        [DomName("requestPermission")]
        public Task<PermissionState> RequestPermission(FileSystemHandlePermissionDescriptor descriptor = null)
        {
            var mode = descriptor?.Mode ?? FileSystemPermissionMode.Read;

            if (Permissions is null || IncludedInWrite(mode))
            {
                return Task.FromResult(PermissionState.Granted);
            }

            // Unlike QueryPermission, this goes through RequestAsync on the permission set instead
            // of only reading the current state.
            return Permissions.RequestAsync(GetName(mode));
        }

        internal async Task EnsureAccessAsync(FileSystemPermissionMode mode)
        {
            if (await RequestPermissionFor(mode).ConfigureAwait(false) != PermissionState.Granted)
            {
                // Any state other than Granted ends the operation with this exception.
                throw new DomException(Dom.Permissions.NotAllowedError);
            }
        }

        /// <summary>
        /// Every mode except ReadWrite maps to the read permission name.
        /// </summary>
        internal static String GetName(FileSystemPermissionMode mode) => mode == FileSystemPermissionMode.ReadWrite
            ? PermissionNames.FileSystemWrite
            : PermissionNames.FileSystemRead;

        Task<PermissionState> RequestPermissionFor(FileSystemPermissionMode mode) => RequestPermission(new FileSystemHandlePermissionDescriptor
        {
            Mode = mode
        });

        /// <summary>
        /// Only reached with a non-null permission set. It is true only for Read while the write
        /// permission is Granted.
        /// </summary>
        Boolean IncludedInWrite(FileSystemPermissionMode mode) => mode == FileSystemPermissionMode.Read
            && Permissions.GetState(PermissionNames.FileSystemWrite) == PermissionState.Granted;

        #endregion
    }
}
