namespace AngleSharp.Dom;

using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The definition of a custom element, as made by define.
/// </summary>
public sealed class CustomElementDefinition
{
    private readonly CustomElementDescription _description;

    internal CustomElementDefinition(CustomElementRegistry registry, String name, String localName, Object constructor, CustomElementDescription description)
    {
        Registry = registry;
        Name = name;
        LocalName = localName;
        Constructor = constructor;
        _description = description;
    }

    /// <summary>
    /// Gets the registry that holds the definition.
    /// </summary>
    public CustomElementRegistry Registry { get; }

    /// <summary>
    /// Gets the defined name.
    /// </summary>
    public String Name { get; }

    /// <summary>
    /// Gets the local name of the elements: the name itself, or the extended tag of a customized
    /// built-in element.
    /// </summary>
    public String LocalName { get; }

    /// <summary>
    /// Gets the constructor that the host was given.
    /// </summary>
    public Object Constructor { get; }

    /// <summary>
    /// Gets the names of the attributes whose changes are reported.
    /// </summary>
    public IEnumerable<String> ObservedAttributes => _description.ObservedAttributes;

    /// <summary>
    /// Checks whether changes of the given attribute are reported.
    /// </summary>
    /// <param name="name">The name of the attribute.</param>
    /// <returns>True, if the attribute is observed.</returns>
    public Boolean IsObserving(String name) => _description.ObservedAttributes.Contains(name, StringComparer.Ordinal);

    /// <summary>
    /// Gets the callback of the given name.
    /// </summary>
    /// <param name="name">The name, such as connectedCallback.</param>
    /// <returns>The callback, or null if the element has none of that name.</returns>
    public Object? GetCallback(String name) => _description.Callbacks.TryGetValue(name, out var callback) ? callback : null;
}
