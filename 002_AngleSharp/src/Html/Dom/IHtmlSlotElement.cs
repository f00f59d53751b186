namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// The slot element.
/// </summary>
[DomName("HTMLSlotElement")]
public interface IHtmlSlotElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    [DomName("name")]
    String? Name { get; set; }

    /// <summary>
    /// Returns the nodes distributed to the slot.
    /// </summary>
    [DomName("getDistributedNodes")]
    INode[] GetDistributedNodes();

    /// <summary>
    /// Returns the nodes assigned to the slot.
    /// </summary>
    [DomName("assignedNodes")]
    INode[] AssignedNodes(AssignedNodesOptions? options = null);

    /// <summary>
    /// Returns the elements assigned to the slot.
    /// </summary>
    [DomName("assignedElements")]
    IElement[] AssignedElements(AssignedNodesOptions? options = null);
}
