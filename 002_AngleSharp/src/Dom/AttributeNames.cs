namespace AngleSharp.Dom;

using System;

/// <summary>
/// Names of attributes.
/// </summary>
public static class AttributeNames
{
    /// <summary>
    /// The class attribute.
    /// </summary>
    public const String Class = "class";

    /// <summary>
    /// The disabled attribute.
    /// </summary>
    public const String Disabled = "disabled";

    /// <summary>
    /// The name attribute.
    /// </summary>
    public const String Name = "name";

    /// <summary>
    /// The src attribute.
    /// </summary>
    public const String Src = "src";

    /// <summary>
    /// The value attribute.
    /// </summary>
    public const String Value = "value";
}
