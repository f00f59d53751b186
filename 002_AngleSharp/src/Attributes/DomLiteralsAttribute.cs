namespace AngleSharp.Attributes;

using System;

/// <summary>
/// Marks an enum whose fields are exposed as string literals.
/// </summary>
[AttributeUsage(AttributeTargets.Enum, AllowMultiple = false)]
public sealed class DomLiteralsAttribute : Attribute
{
}
