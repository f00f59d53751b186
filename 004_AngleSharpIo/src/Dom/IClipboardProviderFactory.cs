using AngleSharp.Browser.Dom;
using AngleSharp.Io.Dom;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the interface for the (default) clipboard provider factory.
    /// All clipboard instances created with this factory delegate to the
    /// platform layer provided as service in order to really interact with
    /// the actual clipboard of the underlying system. If no platform layer
    /// is provided every call of the clipboard will fail.
    /// </summary>
    public interface IClipboardProviderFactory
    {
        /// <summary>
        /// Gets the clipboard instance of the specific navigator.
        /// </summary>
        /// <remarks>Should return always a non-null clipboard.</remarks>
        /// <param name="navigator">The navigator to get the clipboard for.</param>
        /// <returns>The clipboard provider to use.</returns>
        Clipboard GetClipboard(INavigator navigator);
    }
}
