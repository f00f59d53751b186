using AngleSharp.Dom;
using AngleSharp.Io.Dom;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the interface for providing storage container instances to a given Window instance.
    /// When the interface is leverage to provide persistent storage please ensure to only use the
    /// storages in regard to the origin, i.e. do not mix origins. This precaution is necessary in
    /// order to prevent data shared between two (or more) origins. Otherwise HTML5 storage would
    /// open major security issues, where one site can read or write to data of a different site.
    /// </summary>
    public interface IStorageProviderFactory
    {
        /// <summary>
        /// Gets the local and the session storage for the provided window.
        /// </summary>
        /// <remarks>Should return always a non-null collection of storages.</remarks>
        /// <param name="window">The window to get the storages for.</param>
        /// <returns>The storage provider(s) to use.</returns>
        StorageViews GetStorages(IWindow window);
    }
}
