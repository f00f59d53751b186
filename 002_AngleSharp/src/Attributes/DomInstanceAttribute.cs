namespace AngleSharp.Attributes;

using System;

/// <summary>
/// Exposes an instance of the class as a global of the given name.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false)]
public sealed class DomInstanceAttribute : Attribute
{
    /// <summary>
    /// Creates a new DomInstance attribute.
    /// </summary>
    /// <param name="name">The name of the global.</param>
    public DomInstanceAttribute(String name)
    {
        Name = name;
    }

    /// <summary>
    /// Gets the name of the global.
    /// </summary>
    public String Name { get; }
}
