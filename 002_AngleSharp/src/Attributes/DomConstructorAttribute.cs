namespace AngleSharp.Attributes;

using System;

/// <summary>
/// Marks a constructor as the constructor that scripts call.
/// </summary>
[AttributeUsage(AttributeTargets.Constructor, AllowMultiple = false)]
public sealed class DomConstructorAttribute : Attribute
{
}
