namespace AngleSharp.Css.Parser;

using System;

/// <summary>
/// Limits of nested values.
/// </summary>
public static class ValueNesting
{
    /// <summary>
    /// The depth of nested functions up to which values are parsed into their parts.
    /// </summary>
    public const Int32 Limit = 32;
}
