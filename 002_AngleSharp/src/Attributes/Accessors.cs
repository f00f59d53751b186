namespace AngleSharp.Attributes;

using System;

/// <summary>
/// The accessor roles that a method can take on the DOM.
/// </summary>
[Flags]
public enum Accessors : Byte
{
    /// <summary>
    /// No accessor.
    /// </summary>
    None = 0,
    /// <summary>
    /// The getter of a property.
    /// </summary>
    Getter = 1,
    /// <summary>
    /// The setter of a property.
    /// </summary>
    Setter = 2,
    /// <summary>
    /// The deleter of a property.
    /// </summary>
    Deleter = 4,
    /// <summary>
    /// The adder of an event.
    /// </summary>
    Adder = 8,
    /// <summary>
    /// The remover of an event.
    /// </summary>
    Remover = 16,
    /// <summary>
    /// A plain operation.
    /// </summary>
    Method = 32,
}
