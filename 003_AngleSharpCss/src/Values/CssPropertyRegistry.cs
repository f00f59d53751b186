namespace AngleSharp.Css.Values;

using AngleSharp.Dom;
using System;
using System.Collections.Generic;

/// <summary>
/// Holds all registered properties with their name, assigned syntax
/// definition, as well as if it's inherited, and the initial value.
/// </summary>
sealed class CssPropertyRegistry
{
    /// <summary>
    /// Keys are ordinal, so names differing only in case are separate registrations.
    /// </summary>
    private readonly Dictionary<String, CssPropertyRegistration> _registrations;

    /// <summary>
    /// Returns the cached registry for the given document.
    /// </summary>
    /// <param name="document">
    /// The document containing the styles.
    /// </param>
    /// <returns>
    /// The registry of the document.
    /// </returns>
    public static CssPropertyRegistry ForDocument(IDocument document) =>
        CssPropertyRegistryCache.Get(document);

    /// <summary>
    /// Creates a new registry.
    /// </summary>
    public CssPropertyRegistry() =>
        _registrations = new(StringComparer.Ordinal);

    /// <summary>
    /// Only the map is copied, and the registrations are shared; they expose only get-only
    /// properties, so sharing them leaves each registry independent.
    /// </summary>
    private CssPropertyRegistry(CssPropertyRegistry other) =>
        _registrations = new(other._registrations, StringComparer.Ordinal);

    /// <summary>
    /// Checks if a registration with the given name is contained.
    /// </summary>
    /// <param name="name">
    /// The name of the custom property.
    /// </param>
    /// <returns>
    /// True if it's contained, otherwise false.
    /// </returns>
    public Boolean Contains(String name) =>
        _registrations.ContainsKey(name);

    /// <summary>
    /// Returns a new registry with the given registration added, or replaced
    /// if the name already exists.
    /// </summary>
    public CssPropertyRegistry With(CssPropertyRegistration registration)
    {
        // This instance stays unchanged, so anyone still holding it keeps a consistent view while
        // the new registry is published.
        var registry = new CssPropertyRegistry(this);
        registry.Register(registration);
        return registry;
    }

    /// <summary>
    /// Copies all registrations from the other one. Existing ones will be
    /// overwritten.
    /// </summary>
    /// <param name="other">
    /// The other registry.
    /// </param>
    public void RegisterAll(CssPropertyRegistry other)
    {
        // Entries from the other registry overwrite same-named ones here, unlike the script store,
        // which refuses duplicates.
        foreach (var reg in other.Registrations)
        {
            Register(reg);
        }
    }

    /// <summary>
    /// The number of registered properties.
    /// </summary>
    public Int32 Count => _registrations.Count;

    /// <summary>
    /// Returns all registrations.
    /// </summary>
    public IEnumerable<CssPropertyRegistration> Registrations => _registrations.Values;

    /// <summary>
    /// Adds a new registration to the registry.
    /// </summary>
    /// <param name="registration">
    /// The registration to be added to the registry.
    /// </param>
    public void Register(CssPropertyRegistration registration) =>
        _registrations[registration.Name] = registration;

    /// <summary>
    /// Represents a getter for the registered syntax definitions.
    /// </summary>
    /// <param name="name">The name of the custom property.</param>
    /// <returns>
    /// The described syntax or null if not known.
    /// </returns>
    public CssPropertyRegistration? Get(String name) =>
        _registrations.Count > 0 && _registrations.TryGetValue(name, out var value)
            ? value
            : null;
}
