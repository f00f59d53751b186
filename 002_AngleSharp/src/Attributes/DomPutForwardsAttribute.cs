namespace AngleSharp.Attributes;

using System;

/// <summary>
/// Names the property of the value to which an assignment is forwarded.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Method, AllowMultiple = false)]
public sealed class DomPutForwardsAttribute : Attribute
{
    /// <summary>
    /// Creates a new DomPutForwards attribute.
    /// </summary>
    /// <param name="propertyName">The name of the property to forward to.</param>
    public DomPutForwardsAttribute(String propertyName)
    {
        PropertyName = propertyName;
    }

    /// <summary>
    /// Gets the name of the property to forward to.
    /// </summary>
    public String PropertyName { get; }
}
