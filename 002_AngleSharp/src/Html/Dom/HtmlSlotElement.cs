namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The slot element: in a shadow tree, the first slot of a name is assigned the host's children
/// of that slot name; flattened, nested slots give their own nodes and an empty slot its children.
/// </summary>
sealed class HtmlSlotElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlSlotElement
{
    public String? Name { get => GetString("name"); set => SetString("name", value); }

    public INode[] GetDistributedNodes() => GetAssigned(true).ToArray();

    public INode[] AssignedNodes(AssignedNodesOptions? options = null) => GetAssigned(options?.IsFlattened ?? false).ToArray();

    public IElement[] AssignedElements(AssignedNodesOptions? options = null) =>
        GetAssigned(options?.IsFlattened ?? false).OfType<IElement>().ToArray();

    private IEnumerable<INode> GetAssigned(Boolean flatten)
    {
        var nodes = this.GetRoot() is ShadowRoot root && root.GetDescendants().OfType<HtmlSlotElement>().First(m => m.Name == Name) == this ?
            root.Host.ChildNodes.OfType<Node>().Where(m => m is Element or TextNode && ((m as Element)?.GetAttribute("slot") ?? String.Empty) == Name).ToList() : [];

        if (!flatten)
        {
            return nodes;
        }

        var assigned = nodes.Count > 0 ? nodes : ChildNodes.OfType<Node>().Where(m => m is Element or TextNode);
        return assigned.SelectMany(m => m is HtmlSlotElement slot && slot.GetRoot() is ShadowRoot ? slot.GetAssigned(true) : [m]);
    }
}
