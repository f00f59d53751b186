namespace AngleSharp;

using AngleSharp.Dom;
using System;
using System.Collections.Generic;

/// <summary>
/// The context in which a document is shown; it hands out the services the DOM asks for.
/// </summary>
public interface IBrowsingContext
{
    /// <summary>
    /// Gets the first service of the given type.
    /// </summary>
    /// <param name="serviceType">The type the service must have.</param>
    /// <returns>The service, or null if there is none.</returns>
    Object? GetService(Type serviceType);

    /// <summary>
    /// Gets all services of the given type, in the order of the context's services.
    /// </summary>
    /// <typeparam name="T">The type the services must have.</typeparam>
    /// <returns>The services, possibly none.</returns>
    IEnumerable<T> GetServices<T>() where T : class;

    /// <summary>
    /// Gets the document that the context shows.
    /// </summary>
    IDocument? Active { get; }
}
