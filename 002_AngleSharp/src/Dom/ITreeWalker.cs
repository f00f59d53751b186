namespace AngleSharp.Dom;

using AngleSharp.Attributes;

/// <summary>
/// Moves through the nodes of a subtree.
/// </summary>
[DomName("TreeWalker")]
public interface ITreeWalker
{
    /// <summary>
    /// Gets the root.
    /// </summary>
    [DomName("root")]
    [DomSameObject]
    INode Root { get; }

    /// <summary>
    /// Gets or sets the current node.
    /// </summary>
    [DomName("currentNode")]
    INode Current { get; set; }

    /// <summary>
    /// Gets the kinds of nodes shown.
    /// </summary>
    [DomName("whatToShow")]
    FilterSettings Settings { get; }

    /// <summary>
    /// Gets the filter.
    /// </summary>
    [DomName("filter")]
    NodeFilter? Filter { get; }

    /// <summary>
    /// Moves to the next node in document order.
    /// </summary>
    [DomName("nextNode")]
    INode? ToNext();

    /// <summary>
    /// Moves to the previous node in document order.
    /// </summary>
    [DomName("previousNode")]
    INode? ToPrevious();

    /// <summary>
    /// Moves to the parent node.
    /// </summary>
    [DomName("parentNode")]
    INode? ToParent();

    /// <summary>
    /// Moves to the first child.
    /// </summary>
    [DomName("firstChild")]
    INode? ToFirst();

    /// <summary>
    /// Moves to the last child.
    /// </summary>
    [DomName("lastChild")]
    INode? ToLast();

    /// <summary>
    /// Moves to the previous sibling.
    /// </summary>
    [DomName("previousSibling")]
    INode? ToPreviousSibling();

    /// <summary>
    /// Moves to the next sibling.
    /// </summary>
    [DomName("nextSibling")]
    INode? ToNextSibling();
}
