namespace AngleSharp.Dom;

using AngleSharp.Attributes;

/// <summary>
/// A lightweight document without a parent.
/// </summary>
[DomName("DocumentFragment")]
public interface IDocumentFragment : INode, IParentNode, INonElementParentNode
{
    /// <summary>
    /// Replaces all children by the given nodes.
    /// </summary>
    [DomName("replaceChildren")]
    void ReplaceChildren(params INode[] nodes);
}
