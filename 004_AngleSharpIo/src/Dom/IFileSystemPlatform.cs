using System;
using System.Threading.Tasks;
using System.IO;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the interface of a platform provided file system which is
    /// used by the file system instances created with
    /// <see cref="IFileSystemProviderFactory"/>.
    /// </summary>
    public interface IFileSystemPlatform
    {
        /// <summary>
        /// Prompts the user for files which may be read by the website. This
        /// call may fail with an exception if the access was denied, for
        /// instance when a dialog was canceled by the user when it was shown.
        /// </summary>
        /// <remarks>
        /// Implementations which need to ask the user for confirmation
        /// additionally need to check the user transient activation of the
        /// specified origin, for instance by utilizing the
        /// <see cref="IActivationPolicy"/>.
        /// </remarks>
        /// <param name="origin">The origin which caused the picker problem.</param>
        /// <param name="options">The options which describe the picker.</param>
        /// <returns>The returned promise.</returns>
        Task<FileSystemEntry[]> PickFilesAsync(String origin, OpenFilePickerOptions options);

        /// <summary>
        /// Prompts the user for a file where the website may write to. This
        /// call may fail with an exception if the access was denied, for
        /// instance when a dialog was canceled by the user when it was shown.
        /// </summary>
        /// <remarks>
        /// Implementations which need to ask the user for confirmation
        /// additionally need to check the user transient activation of the
        /// specified origin, for instance by utilizing the
        /// <see cref="IActivationPolicy"/>.
        /// </remarks>
        /// <param name="origin">The origin which caused the picker problem.</param>
        /// <param name="options">The options which describe the picker.</param>
        /// <returns>The returned promise.</returns>
        Task<FileSystemEntry> PickSaveFileAsync(String origin, SaveFilePickerOptions options);

        /// <summary>
        /// Reads the file behind the specified file system entry. The file
        /// system may be opened for future read operations. This call may fail
        /// with an exception, when the file could not be read.
        /// </summary>
        /// <param name="entry">The entry to read the data from.</param>
        /// <returns>The returned promise.</returns>
        Task<IFile> ReadFileAsync(FileSystemEntry entry);

        /// <summary>
        /// Writes the data to the file system entry. This call may fail with an
        /// exception, when the file could not be written.
        /// </summary>
        /// <param name="entry">The entry to write the data to.</param>
        /// <param name="content">The stream of the data to write.</param>
        /// <returns>The returned promise.</returns>
        Task WriteFileAsync(FileSystemEntry entry, Stream content);
    }
}
