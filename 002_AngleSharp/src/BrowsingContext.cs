namespace AngleSharp;

using AngleSharp.Dom;
using AngleSharp.Svg;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A browsing context with its services, and a window that shows an empty document.
/// </summary>
public sealed class BrowsingContext : IBrowsingContext
{
    private readonly List<Object> _services;

    /// <summary>
    /// Creates a new context with the given services, such as an ICustomElementHost.
    /// </summary>
    /// <param name="services">The services, looked up by their type.</param>
    public BrowsingContext(params IEnumerable<Object> services)
    {
        // The caller's services come first, so that they win over the built-in factories.
        _services = new List<Object>(services) { SvgElementFactory.Instance };
        Window = new Window(new Document(this));
    }

    /// <summary>
    /// Gets the window of the context.
    /// </summary>
    public Window Window { get; }

    /// <inheritdoc />
    public IDocument? Active => Window.Document;

    /// <inheritdoc />
    public Object? GetService(Type serviceType) => _services.Find(serviceType.IsInstanceOfType);

    /// <inheritdoc />
    public IEnumerable<T> GetServices<T>() where T : class => _services.OfType<T>();
}
