namespace AngleSharp.Attributes;

using System;

/// <summary>
/// Marks a method or an indexer as an accessor of the DOM, e.g. the getter of a property that an extension method provides.
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = false)]
public sealed class DomAccessorAttribute : Attribute
{
    /// <summary>
    /// Creates a new DomAccessor attribute.
    /// </summary>
    /// <param name="type">The accessor roles of the method.</param>
    public DomAccessorAttribute(Accessors type)
    {
        Type = type;
    }

    /// <summary>
    /// Gets the accessor roles of the method.
    /// </summary>
    public Accessors Type { get; }
}
