namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// A part of a document between two boundary points.
/// </summary>
[DomName("Range")]
public interface IRange
{
    /// <summary>
    /// Gets the node of the start.
    /// </summary>
    [DomName("startContainer")]
    INode Head { get; }

    /// <summary>
    /// Gets the offset of the start.
    /// </summary>
    [DomName("startOffset")]
    Int32 Start { get; }

    /// <summary>
    /// Gets the node of the end.
    /// </summary>
    [DomName("endContainer")]
    INode Tail { get; }

    /// <summary>
    /// Gets the offset of the end.
    /// </summary>
    [DomName("endOffset")]
    Int32 End { get; }

    /// <summary>
    /// Gets the collapsed flag.
    /// </summary>
    [DomName("collapsed")]
    Boolean IsCollapsed { get; }

    /// <summary>
    /// Gets the deepest node that contains both boundaries.
    /// </summary>
    [DomName("commonAncestorContainer")]
    INode CommonAncestor { get; }

    /// <summary>
    /// Sets the start boundary point.
    /// </summary>
    [DomName("setStart")]
    void StartWith(INode refNode, Int32 offset);

    /// <summary>
    /// Sets the end boundary point.
    /// </summary>
    [DomName("setEnd")]
    void EndWith(INode refNode, Int32 offset);

    /// <summary>
    /// Sets the start just before the node.
    /// </summary>
    [DomName("setStartBefore")]
    void StartBefore(INode refNode);

    /// <summary>
    /// Sets the end just before the node.
    /// </summary>
    [DomName("setEndBefore")]
    void EndBefore(INode refNode);

    /// <summary>
    /// Sets the start just after the node.
    /// </summary>
    [DomName("setStartAfter")]
    void StartAfter(INode refNode);

    /// <summary>
    /// Sets the end just after the node.
    /// </summary>
    [DomName("setEndAfter")]
    void EndAfter(INode refNode);

    /// <summary>
    /// Collapses the range to its start or end.
    /// </summary>
    [DomName("collapse")]
    void Collapse(Boolean toStart);

    /// <summary>
    /// Makes the range contain the node.
    /// </summary>
    [DomName("selectNode")]
    void Select(INode refNode);

    /// <summary>
    /// Makes the range contain the contents of the node.
    /// </summary>
    [DomName("selectNodeContents")]
    void SelectContent(INode refNode);

    /// <summary>
    /// Removes the contents of the range.
    /// </summary>
    [DomName("deleteContents")]
    void ClearContent();

    /// <summary>
    /// Moves the contents of the range into a fragment.
    /// </summary>
    [DomName("extractContents")]
    IDocumentFragment ExtractContent();

    /// <summary>
    /// Copies the contents of the range into a fragment.
    /// </summary>
    [DomName("cloneContents")]
    IDocumentFragment CopyContent();

    /// <summary>
    /// Inserts the node at the start of the range.
    /// </summary>
    [DomName("insertNode")]
    void Insert(INode node);

    /// <summary>
    /// Moves the contents of the range into the new parent.
    /// </summary>
    [DomName("surroundContents")]
    void Surround(INode newParent);

    /// <summary>
    /// Returns a copy of the range.
    /// </summary>
    [DomName("cloneRange")]
    IRange Clone();

    /// <summary>
    /// Does nothing; kept for compatibility.
    /// </summary>
    [DomName("detach")]
    void Detach();

    /// <summary>
    /// Checks if the point lies in the range.
    /// </summary>
    [DomName("isPointInRange")]
    Boolean Contains(INode node, Int32 offset);

    /// <summary>
    /// Compares a boundary point of the range with one of the other range.
    /// </summary>
    [DomName("compareBoundaryPoints")]
    Int16 CompareBoundaryTo(RangeType how, IRange sourceRange);

    /// <summary>
    /// Tells if the point lies before (-1), in (0) or after (1) the range.
    /// </summary>
    [DomName("comparePoint")]
    Int16 CompareTo(INode node, Int32 offset);

    /// <summary>
    /// Checks if the node intersects the range.
    /// </summary>
    [DomName("intersectsNode")]
    Boolean Intersects(INode node);
}
