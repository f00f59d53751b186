namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;

/// <summary>
/// Adds indexedDB to the window.
/// </summary>
[DomExposed("Window")]
public static class IdbWindowExtensions
{
    /// <summary>
    /// Gets the IndexedDB factory of the window's origin, or null when the window's document has no
    /// browsing context.
    /// </summary>
    /// <param name="window">The window.</param>
    [DomName("indexedDB"), DomAccessor(Accessors.Getter)]
    public static IdbFactory? IndexedDB(this IWindow window) => IdbFactory.For(window);
}
