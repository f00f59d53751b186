/*
 * Runs the open and save file pickers for a window. Each call fills in default options and uses
 * Prepare to find the file system platform in the document's context, validate the options and
 * require a trustworthy URL. It then asks the window's permissions object, if one exists, for read
 * or write access before the platform picks. Picked entries are wrapped in FileSystemFileHandle
 * objects that share the platform and the permissions object, and an empty pick surfaces as an
 * abort DomException.
 */
using System.Linq;
using System.Threading.Tasks;
using AngleSharp.Dom;
using AngleSharp.Io.Dom;
using AngleSharp.Io.PermissionsApi;

namespace AngleSharp.Io.FileSystemApi
{
    /// <summary>
    /// Bridges the DOM file picker methods with the file system platform.
    /// </summary>
    internal static class FilePickers
    {
        /// <summary>
        /// Shows an open file picker and resolves the selected file handles.
        /// </summary>
        public static async Task<FileSystemFileHandle[]> ShowOpenFilePickerAsync(IWindow window, OpenFilePickerOptions options)
        {
            options ??= new OpenFilePickerOptions();

            var platform = Prepare(window, options);
            var permissions = Permissions.ForWindow(window);

            if (permissions != null)
            {
                await permissions.EnsureGrantedAsync(PermissionNames.FileSystemRead).ConfigureAwait(false);
            }

            var origin = LockManager.GetOrigin(window);
            var entries = await platform.PickFilesAsync(origin, options).ConfigureAwait(false);

            // A null or empty selection is reported as an abort, so callers never receive an empty
            // array.
            if (entries == null || entries.Length == 0)
            {
                throw new DomException(DomError.Abort);
            }

            // Without Multiple only the first entry is kept, even if the platform returned more;
            // for example, three entries give one handle.
            return entries.Take(options.Multiple ? entries.Length : 1)
                .Select(entry => new FileSystemFileHandle(platform, entry, permissions))
                .ToArray();
        }

        /// <summary>
        /// Shows a save file picker and resolves the selected file handle.
        /// </summary>
        public static async Task<FileSystemFileHandle> ShowSaveFilePickerAsync(IWindow window, SaveFilePickerOptions options)
        {
            options ??= new SaveFilePickerOptions();

            var platform = Prepare(window, options);
            var permissions = Permissions.ForWindow(window);

            if (permissions != null)
            {
                await permissions.EnsureGrantedAsync(PermissionNames.FileSystemWrite).ConfigureAwait(false);
            }

            var origin = LockManager.GetOrigin(window);
            var entry = await platform.PickSaveFileAsync(origin, options).ConfigureAwait(false);

            if (entry == null)
            {
                throw new DomException(DomError.Abort);
            }

            return new FileSystemFileHandle(platform, entry, permissions);
        }

        private static IFileSystemPlatform Prepare(IWindow? window, FilePickerOptions options)
        {
            var platform = window?.Document?.Context?.GetService<IFileSystemPlatform>();

            if (platform == null)
            {
                throw new DomException(DomError.NotSupported);
            }

            var configuration = window?.Document?.Context?.GetService<FileSystemAccessOptions>();
            // Only an explicit false turns the check off. With no FileSystemAccessOptions service,
            // null != false is true, so a secure context is still required.
            var secure = configuration?.RequireSecureContext != false;

            options.Validate();

            // The window and its document are non-null here because the platform was found through
            // them. This order means a missing platform yields NotSupported before invalid options
            // or an untrustworthy URL are reported.
            if (secure && !ServiceWorkerContainer.IsPotentiallyTrustworthy(new Url(window!.Document.Url)))
            {
                throw new DomException(DomError.Security);
            }

            return platform;
        }
    }
}
