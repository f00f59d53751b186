namespace AngleSharp.Attributes;

using System;

/// <summary>
/// Names the DOM interface or member that a type or member stands for. The first name is the primary one, the others are aliases.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface | AttributeTargets.Property | AttributeTargets.Event | AttributeTargets.Method | AttributeTargets.Field | AttributeTargets.Delegate | AttributeTargets.Enum, AllowMultiple = true)]
public sealed class DomNameAttribute : Attribute
{
    /// <summary>
    /// Creates a new DomName attribute.
    /// </summary>
    /// <param name="officialName">The name in the DOM.</param>
    public DomNameAttribute(String officialName)
    {
        OfficialName = officialName;
    }

    /// <summary>
    /// Gets the name in the DOM.
    /// </summary>
    public String OfficialName { get; }
}
