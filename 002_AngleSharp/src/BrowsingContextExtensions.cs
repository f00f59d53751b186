namespace AngleSharp;

/// <summary>
/// Typed lookups of the services of a browsing context.
/// </summary>
public static class BrowsingContextExtensions
{
    /// <summary>
    /// Gets the first service of the given type.
    /// </summary>
    /// <typeparam name="T">The type of the service.</typeparam>
    /// <param name="context">The context to ask.</param>
    /// <returns>The service, or null if there is none.</returns>
    public static T? GetService<T>(this IBrowsingContext context)
        where T : class => context.GetService(typeof(T)) as T;

    /// <summary>
    /// Gets the factory of the given type. A browsing context registers its factories itself, so
    /// one is always found.
    /// </summary>
    /// <typeparam name="T">The type of the factory.</typeparam>
    /// <param name="context">The context to ask.</param>
    /// <returns>The factory.</returns>
    public static T GetFactory<T>(this IBrowsingContext context)
        where T : class => context.GetService<T>()!;
}
