/*
 * Gives DOM scripts access to one file entry. Each operation first asks the base handle for
 * permission, then goes through the platform. Reading returns the platform's file object. Writing
 * starts from an in-memory buffer, which may be seeded with the current content, and passes it to
 * a writable stream.
 */
namespace AngleSharp.Io.Dom
{
    using AngleSharp.Attributes;
    using AngleSharp.Dom;
    using AngleSharp.Io.PermissionsApi;
    using System;
    using System.IO;
    using System.Threading.Tasks;

    /// <summary>
    /// Represents a handle to a file within the file system.
    /// </summary>
    [DomName("FileSystemFileHandle")]
    public sealed class FileSystemFileHandle : FileSystemHandle
    {
        #region Constructor

        internal FileSystemFileHandle(IFileSystemPlatform platform, FileSystemEntry entry, Permissions permissions)
            : base(platform, entry, permissions)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the kind of this handle.
        /// </summary>
        public override FileSystemHandleKind Kind => FileSystemHandleKind.File;

        #endregion

        #region Methods

        /// <summary>
        /// Gets the file as a File object.
        /// </summary>
        [DomName("getFile")]
        public async Task<IFile> GetFile()
        {
            // Read access is settled before the platform is touched, so a refused permission
            // throws without reading anything.
            await EnsureAccessAsync(FileSystemPermissionMode.Read).ConfigureAwait(false);
            var file = await Platform.ReadFileAsync(Entry).ConfigureAwait(false);
            // A null file from the platform is reported as NotFound.
            return file ?? throw new DomException(DomError.NotFound);
        }

        /// <summary>
        /// Creates a writable for the file.
        /// </summary>
        [DomName("createWritable")]
        public async Task<FileSystemWritableFileStream> CreateWritable(FileSystemCreateWritableOptions options = null)
        {
            await EnsureAccessAsync(FileSystemPermissionMode.ReadWrite).ConfigureAwait(false);
            var buffer = new MemoryStream();

            // Without KeepExistingData the buffer stays empty, so the writable starts from zero
            // bytes.
            if (options?.KeepExistingData ?? false)
            {
                using (var file = await Platform.ReadFileAsync(Entry).ConfigureAwait(false))
                {
                    var body = (file as IBlob)?.Body;

                    if (body != null)
                    {
                        if (body.CanSeek)
                        {
                            // The body may already have been read, so rewinding makes the copy
                            // include the whole file.
                            body.Seek(0L, SeekOrigin.Begin);
                        }

                        await body.CopyToAsync(buffer).ConfigureAwait(false);
                        // After the copy, the buffer is left positioned at its start, not after
                        // the copied bytes.
                        buffer.Position = 0L;
                    }
                }
            }

            return new FileSystemWritableFileStream(this, buffer);
        }

        #endregion
    }
}
