using AngleSharp.Dom;
using AngleSharp.Io.Dom;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the interface for providing an indexed database factory for a given Window instance.
    /// </summary>
    public interface IIndexedDbProviderFactory
    {
        /// <summary>
        /// Gets the indexed database factory for the provided window.
        /// </summary>
        /// <remarks>Should return always a non-null factory.</remarks>
        /// <param name="window">The window to get the factory for.</param>
        /// <returns>The indexed database provider to use.</returns>
        IIndexedDbFactory GetIndexedDb(IWindow window);
    }
}
