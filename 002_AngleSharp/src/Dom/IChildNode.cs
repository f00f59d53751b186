namespace AngleSharp.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The members of nodes that have a parent.
/// </summary>
[DomName("ChildNode")]
[DomNoInterfaceObject]
public interface IChildNode
{
    /// <summary>
    /// Inserts the nodes just before this node.
    /// </summary>
    [DomName("before")]
    void Before(params INode[] nodes);

    /// <summary>
    /// Inserts the nodes just after this node.
    /// </summary>
    [DomName("after")]
    void After(params INode[] nodes);

    /// <summary>
    /// Replaces this node with the given nodes.
    /// </summary>
    [DomName("replaceWith")]
    [DomName("replace")]
    void Replace(params INode[] nodes);

    /// <summary>
    /// Removes this node from its parent.
    /// </summary>
    [DomName("remove")]
    void Remove();
}
