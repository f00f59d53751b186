namespace AngleSharp.Attributes;

using System;

/// <summary>
/// Marks an interface that has no interface object, i.e. a mixin.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, AllowMultiple = false)]
public sealed class DomNoInterfaceObjectAttribute : Attribute
{
}
