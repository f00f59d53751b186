namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using AngleSharp.Io.FileSystemApi;
using System.Threading.Tasks;

/// <summary>
/// Adds the file pickers of the File System Access API to the window; they run over the
/// IFileSystemPlatform among the services of the window's browsing context.
/// </summary>
[DomExposed("Window")]
public static class FilePickerExtensions
{
    /// <summary>
    /// Lets the user pick files to open.
    /// </summary>
    /// <param name="window">The window.</param>
    /// <param name="options">The optional settings of the picker.</param>
    [DomName("showOpenFilePicker")]
    public static Task<FileSystemFileHandle[]> ShowOpenFilePicker(this IWindow window, OpenFilePickerOptions? options = null) =>
        FilePickers.ShowOpenFilePickerAsync(window, options!);

    /// <summary>
    /// Lets the user pick a file to save to.
    /// </summary>
    /// <param name="window">The window.</param>
    /// <param name="options">The optional settings of the picker.</param>
    [DomName("showSaveFilePicker")]
    public static Task<FileSystemFileHandle> ShowSaveFilePicker(this IWindow window, SaveFilePickerOptions? options = null) =>
        FilePickers.ShowSaveFilePickerAsync(window, options!);
}
