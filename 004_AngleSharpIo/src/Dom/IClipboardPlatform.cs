using System;
using System.Threading.Tasks;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the interface of a platform provided clipboard which is used by
    /// the Clipboard instances created with <see cref="IClipboardProviderFactory"/>.
    /// </summary>
    public interface IClipboardPlatform
    {
        /// <summary>
        /// Reads the text currently stored in the clipboard. This call may fail
        /// with an exception if the text could not be read.
        /// </summary>
        /// <returns>The text from the clipboard.</returns>
        Task<String> ReadTextAsync();

        /// <summary>
        /// Writes the given text to the clipboard, replacing its previous
        /// content. This call may fail with an exception when the text could
        /// not be written to the clipboard.
        /// </summary>
        /// <param name="text">The text to write to the clipboard.</param>
        Task WriteTextAsync(String text);
    }
}
