namespace AngleSharp.Attributes;

using System;

/// <summary>
/// Names the type that a returned value is given in the DOM.
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = false)]
public sealed class DomReturnTypeAttribute : Attribute
{
    /// <summary>
    /// Creates a new DomReturnType attribute.
    /// </summary>
    /// <param name="returnType">The type of the value in the DOM.</param>
    public DomReturnTypeAttribute(Type returnType)
    {
        ReturnType = returnType;
    }

    /// <summary>
    /// Gets the type of the value in the DOM.
    /// </summary>
    public Type ReturnType { get; }
}
