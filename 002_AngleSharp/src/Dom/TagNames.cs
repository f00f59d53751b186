namespace AngleSharp.Dom;

using System;

/// <summary>
/// Local names of elements.
/// </summary>
public static class TagNames
{
    /// <summary>
    /// The svg element.
    /// </summary>
    public const String Svg = "svg";

    /// <summary>
    /// The circle element.
    /// </summary>
    public const String Circle = "circle";

    /// <summary>
    /// The desc element.
    /// </summary>
    public const String Desc = "desc";

    /// <summary>
    /// The foreignObject element.
    /// </summary>
    public const String ForeignObject = "foreignObject";

    /// <summary>
    /// The title element.
    /// </summary>
    public const String Title = "title";

    /// <summary>
    /// The style element.
    /// </summary>
    public const String Style = "style";
}
