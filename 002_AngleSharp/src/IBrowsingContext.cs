namespace AngleSharp;

using AngleSharp.Dom;
using System;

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
    /// Gets the document that the context shows.
    /// </summary>
    IDocument? Active { get; }
}
