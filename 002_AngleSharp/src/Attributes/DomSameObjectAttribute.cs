namespace AngleSharp.Attributes;

using System;

/// <summary>
/// Marks a property that returns the same object on every access.
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
public sealed class DomSameObjectAttribute : Attribute
{
}
