namespace AngleSharp.Scripting;

using System;

/// <summary>
/// Additional flags of a registered property.
/// </summary>
[Flags]
public enum DomPropertyFlags
{
    /// <summary>
    /// A plain property.
    /// </summary>
    None = 0,
    /// <summary>
    /// The property returns the same object on every access ([SameObject]).
    /// </summary>
    SameObject = 1,
}
