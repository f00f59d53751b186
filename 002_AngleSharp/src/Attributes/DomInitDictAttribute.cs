namespace AngleSharp.Attributes;

using System;

/// <summary>
/// Marks the parameters from the given position on as the members of an init dictionary.
/// </summary>
[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false)]
public sealed class DomInitDictAttribute : Attribute
{
    /// <summary>
    /// Creates a new DomInitDict attribute.
    /// </summary>
    /// <param name="offset">The position of the first parameter of the dictionary.</param>
    public DomInitDictAttribute(Int32 offset = 0)
    {
        Offset = offset;
    }

    /// <summary>
    /// Gets the position of the first parameter of the dictionary.
    /// </summary>
    public Int32 Offset { get; }
}
