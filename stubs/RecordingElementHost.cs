// Stand-in for the custom element side of a script engine (ICustomElementHost): this project
// holds no script engine. A constructor is a RecordingElementHost.Constructor that names its
// observed attributes; every construction and lifecycle callback is recorded as a line of text.
namespace AngleSharp.Stubs;

using AngleSharp.Dom;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A custom element host that records what the registry asks of it.
/// </summary>
public sealed class RecordingElementHost : ICustomElementHost
{
    private static readonly String[] CallbackNames =
    {
        "connectedCallback", "disconnectedCallback", "adoptedCallback", "attributeChangedCallback",
    };

    /// <summary>
    /// The recorded calls, such as "construct my-el" or "attributeChangedCallback my-el title null a".
    /// </summary>
    public List<String> Calls { get; } = new();

    /// <inheritdoc />
    public CustomElementDescription Describe(Document document, Object constructor) => new()
    {
        ObservedAttributes = ((Constructor)constructor).ObservedAttributes,
        Callbacks = CallbackNames.ToDictionary(m => m, m => (Object)m),
    };

    /// <inheritdoc />
    public Boolean Construct(Element element, CustomElementDefinition definition)
    {
        Calls.Add($"construct {definition.Name}");
        return true;
    }

    /// <inheritdoc />
    public void Invoke(Document document, Element element, Object callback, Object?[] args) =>
        Calls.Add(String.Join(" ", args.Select(m => m is Document ? "document" : m ?? "null")
            .Prepend(element.LocalName).Prepend(callback)));

    /// <summary>
    /// The constructor object of a custom element, as a script would hand it to define.
    /// </summary>
    /// <param name="observedAttributes">The attributes whose changes are reported.</param>
    public sealed class Constructor(params String[] observedAttributes)
    {
        /// <summary>
        /// Gets the attributes whose changes are reported.
        /// </summary>
        public String[] ObservedAttributes { get; } = observedAttributes;
    }
}
