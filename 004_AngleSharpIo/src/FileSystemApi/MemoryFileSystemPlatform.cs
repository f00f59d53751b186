using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AngleSharp.Io.Dom;

namespace AngleSharp.Io.FileSystemApi
{
    /// <summary>
    /// An in-memory file system platform that keeps the files in a dictionary,
    /// optionally giving access to the picker dialogs via delegates.
    /// </summary>
    public sealed class MemoryFileSystemPlatform : IFileSystemPlatform
    {
        /// <summary>
        /// Names are compared ordinally, so names that differ only in case are distinct files;
        /// every access is guarded by a lock on this dictionary.
        /// </summary>
        private readonly Dictionary<String, MemoryFile> _files;

        /// <summary>
        /// Creates a new file system platform.
        /// </summary>
        public MemoryFileSystemPlatform()
        {
            _files = new Dictionary<String, MemoryFile>(StringComparer.Ordinal);
        }

        /// <summary>
        /// Gets or sets the delegate that is invoked when an open picker
        /// is shown. The delegate returns the names of the selected files.
        /// The default is to return the stored files ordered by name, only
        /// the first one unless multiple files are requested.
        /// </summary>
        public Func<OpenFilePickerOptions, String[]?>? OpenFilePicker
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the delegate that is invoked when a save picker is
        /// shown. The delegate returns the name of the selected file, or null
        /// if the user aborts. The suggested name is the default path.
        /// </summary>
        public Func<SaveFilePickerOptions, String?>? SaveFilePicker
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the names of all stored files.
        /// </summary>
        public String[] FileNames
        {
            get
            {
                lock (_files)
                {
                    // The default open picker relies on this ordinal order to decide which file is
                    // first.
                    return _files.Keys.OrderBy(name => name, StringComparer.Ordinal).ToArray();
                }
            }
        }

        /// <summary>
        /// Puts a file into the file system.
        /// </summary>
        /// <param name="name">The name of the file.</param>
        /// <param name="content">The content of the file.</param>
        /// <param name="type">The content type of the file.</param>
        public void SetFile(String name, Byte[] content, String type = "")
        {
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentException("A name is required.", nameof(name));
            }

            // Content is copied on the way in and in GetFile on the way out, so callers can never
            // change stored bytes in place.
            var data = (Byte[])(content ?? throw new ArgumentNullException(nameof(content))).Clone();

            lock (_files)
            {
                _files[name] = new MemoryFile(data, type ?? String.Empty, DateTime.UtcNow);
            }
        }

        /// <summary>
        /// Gets the content of the stored file with the given name.
        /// </summary>
        /// <param name="name">The name of the file.</param>
        /// <returns>The content of the file, or null.</returns>
        public Byte[]? GetFile(String name)
        {
            lock (_files)
            {
                return name != null && _files.TryGetValue(name, out var file)
                    ? (Byte[])file.Content.Clone()
                    : null;
            }
        }

        #region IFileSystemPlatform

        /// <inheritdoc />
        public Task<FileSystemEntry[]> PickFilesAsync(String? origin, OpenFilePickerOptions options)
        {
            var selection = OpenFilePicker != null ? OpenFilePicker(options) : GetDefaultPick(options);
            // File names double as both id and name of the entries; a null selection yields no
            // entries, which the picker turns into an abort.
            var entries = (selection ?? Array.Empty<String>()).Select(name => new FileSystemEntry(name, name)).ToArray();
            return Task.FromResult(entries);
        }

        /// <inheritdoc />
        public Task<FileSystemEntry?> PickSaveFileAsync(String? origin, SaveFilePickerOptions options)
        {
            // Without a delegate the suggested name is used, or "untitled" when it is missing, so
            // the default picker never aborts.
            var name = SaveFilePicker != null ? SaveFilePicker(options) : options?.SuggestedName ?? "untitled";

            if (name == null)
            {
                return Task.FromResult<FileSystemEntry?>(null);
            }

            lock (_files)
            {
                // An existing file is kept as it is; only a new name gets an empty placeholder, so
                // a later read finds it.
                if (!_files.ContainsKey(name))
                {
                    _files[name] = new MemoryFile(Array.Empty<Byte>(), String.Empty, DateTime.UtcNow);
                }
            }

            return Task.FromResult<FileSystemEntry?>(new FileSystemEntry(name, name));
        }

        /// <inheritdoc />
        public Task<Dom.IFile?> ReadFileAsync(FileSystemEntry entry)
        {
            lock (_files)
            {
                // An entry whose file has gone since it was picked reads as null.
                if (!_files.TryGetValue(entry.Id, out var file))
                {
                    return Task.FromResult<Dom.IFile?>(null);
                }

                var stream = new MemoryStream((Byte[])file.Content.Clone());
                return Task.FromResult<Dom.IFile?>(new InputFile(entry.Name, file.Type, stream, file.Modified));
            }
        }

        /// <inheritdoc />
        public async Task WriteFileAsync(FileSystemEntry entry, Stream content)
        {
            using var target = new MemoryStream();
            // The stream is copied before the lock is taken, so a slow source never holds up other
            // callers.
            await content.CopyToAsync(target).ConfigureAwait(false);

            lock (_files)
            {
                // A rewrite keeps the existing content type and updates the modified time.
                var type = _files.TryGetValue(entry.Id, out var file) ? file.Type : String.Empty;
                _files[entry.Id] = new MemoryFile(target.ToArray(), type, DateTime.UtcNow);
            }
        }

        #endregion

        #region Helpers

        private String[]? GetDefaultPick(OpenFilePickerOptions? options)
        {
            var names = FileNames;
            return options?.Multiple == true ? names : names.Take(1).ToArray();
        }

        private sealed class MemoryFile
        {
            public MemoryFile(Byte[] content, String type, DateTime modified)
            {
                Content = content;
                Type = type;
                Modified = modified;
            }

            public Byte[] Content
            {
                get;
            }

            public String Type
            {
                get;
            }

            public DateTime Modified
            {
                get;
            }
        }

        #endregion
    }
}
