namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The options of listing the nodes assigned to a slot.
/// </summary>
[DomName("AssignedNodesOptions")]
public class AssignedNodesOptions
{
    /// <summary>
    /// Gets or sets if the nodes of nested slots are listed instead of the slots.
    /// </summary>
    [DomName("flatten")]
    public Boolean IsFlattened { get; set; }
}
