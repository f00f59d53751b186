namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The options of finding the root of a node.
/// </summary>
[DomName("GetRootNodeOptions")]
public class GetRootNodeOptions
{
    /// <summary>
    /// Gets or sets if the root is found across shadow boundaries; null if not given.
    /// </summary>
    [DomName("composed")]
    public Boolean? IsComposed { get; set; }
}
