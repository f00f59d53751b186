namespace AngleSharp.Dom;

using System;

/// <summary>
/// The names of attributes that the code looks up.
/// </summary>
public static class AttributeNames
{
    /// <summary>class</summary>
    public const String Class = "class";
}
