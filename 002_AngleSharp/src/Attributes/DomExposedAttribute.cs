namespace AngleSharp.Attributes;

using System;

/// <summary>
/// Names a global or interface on which the type is exposed. On a static class of extensions, it names the interface that the extensions extend.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, AllowMultiple = true)]
public sealed class DomExposedAttribute : Attribute
{
    /// <summary>
    /// Creates a new DomExposed attribute.
    /// </summary>
    /// <param name="target">The name of the target.</param>
    public DomExposedAttribute(String target)
    {
        Target = target;
    }

    /// <summary>
    /// Gets the name of the target.
    /// </summary>
    public String Target { get; }
}
