namespace AngleSharp.Dom;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// A range between two boundary points of a tree, each a node and an offset into it. The
/// boundary points do not follow later changes of the tree.
/// </summary>
sealed partial class Range : IRange
{
    /// <summary>
    /// Creates a range collapsed at the start of the document.
    /// </summary>
    public Range(Document document)
        : this(document, 0, document, 0)
    {
    }

    private Range(INode head, Int32 start, INode tail, Int32 end)
    {
        Head = head;
        Start = start;
        Tail = tail;
        End = end;
    }

    /// <inheritdoc />
    public INode Head { get; private set; }

    /// <inheritdoc />
    public Int32 Start { get; private set; }

    /// <inheritdoc />
    public INode Tail { get; private set; }

    /// <inheritdoc />
    public Int32 End { get; private set; }

    /// <inheritdoc />
    public Boolean IsCollapsed => Head == Tail && Start == End;

    /// <inheritdoc />
    public INode CommonAncestor
    {
        get
        {
            var container = Head;

            while (!container.Contains(Tail))
            {
                container = container.Parent!;
            }

            return container;
        }
    }

    /// <summary>
    /// Sets the start; an end before it, or in another tree, moves to it as well.
    /// </summary>
    public void StartWith(INode refNode, Int32 offset)
    {
        CheckPoint(refNode, offset);

        if (refNode.GetRoot() != Head.GetRoot() || Compare(refNode, offset, Tail, End) > 0)
        {
            (Tail, End) = (refNode, offset);
        }

        (Head, Start) = (refNode, offset);
    }

    /// <summary>
    /// Sets the end; a start after it, or in another tree, moves to it as well.
    /// </summary>
    public void EndWith(INode refNode, Int32 offset)
    {
        CheckPoint(refNode, offset);

        if (refNode.GetRoot() != Head.GetRoot() || Compare(refNode, offset, Head, Start) < 0)
        {
            (Head, Start) = (refNode, offset);
        }

        (Tail, End) = (refNode, offset);
    }

    /// <inheritdoc />
    public void StartBefore(INode refNode) => StartWith(ParentOf(refNode), IndexOf(refNode));

    /// <inheritdoc />
    public void EndBefore(INode refNode) => EndWith(ParentOf(refNode), IndexOf(refNode));

    /// <inheritdoc />
    public void StartAfter(INode refNode) => StartWith(ParentOf(refNode), IndexOf(refNode) + 1);

    /// <inheritdoc />
    public void EndAfter(INode refNode) => EndWith(ParentOf(refNode), IndexOf(refNode) + 1);

    /// <inheritdoc />
    public void Collapse(Boolean toStart)
    {
        if (toStart)
        {
            (Tail, End) = (Head, Start);
        }
        else
        {
            (Head, Start) = (Tail, End);
        }
    }

    /// <inheritdoc />
    public void Select(INode refNode)
    {
        var parent = ParentOf(refNode);
        var index = IndexOf(refNode);
        (Head, Start, Tail, End) = (parent, index, parent, index + 1);
    }

    /// <inheritdoc />
    public void SelectContent(INode refNode)
    {
        if (refNode is IDocumentType)
        {
            throw new DomException(DomError.InvalidNodeType);
        }

        (Head, Start, Tail, End) = (refNode, 0, refNode, LengthOf(refNode));
    }

    /// <summary>
    /// Removes the nodes that lie wholly in the range and the data of the character data at its
    /// ends; the range collapses to where its start was.
    /// </summary>
    public void ClearContent()
    {
        var (head, start, tail, end) = (Head, Start, Tail, End);

        if (IsCollapsed)
        {
            return;
        }
        else if (head == tail && head is ICharacterData data)
        {
            data.Delete(start, end - start);
            Collapse(true);
            return;
        }

        var removed = Descendants(CommonAncestor).Where(m => IsContained(m) && !IsContained(m.Parent!)).ToArray();
        var (node, offset) = GetCollapsePoint();
        (head as ICharacterData)?.Delete(start, LengthOf(head) - start);

        foreach (var child in removed)
        {
            child.Parent!.RemoveChild(child);
        }

        (tail as ICharacterData)?.Delete(0, end);
        (Head, Start, Tail, End) = (node, offset, node, offset);
    }

    /// <inheritdoc />
    public IDocumentFragment ExtractContent() => CopyContent(true);

    /// <inheritdoc />
    public IDocumentFragment CopyContent() => CopyContent(false);

    /// <summary>
    /// Inserts the node at the start: a Text node that holds the start is split there. Its own
    /// boundary points move as a live range's do; a range collapsed once the node has left its
    /// place ends after the inserted node.
    /// </summary>
    public void Insert(INode node)
    {
        if (Head is IProcessingInstruction or IComment or IText { Parent: null } || Head == node)
        {
            throw new DomException(DomError.HierarchyRequest);
        }

        var reference = Head is IText ? Head : Start < Head.ChildNodes.Length ? Head.ChildNodes[Start] : null;
        var parent = reference?.Parent ?? Head;
        ((Node)parent).EnsureValidity((Node)node, (Node?)reference, false);

        if (Head is IText text)
        {
            reference = text.Split(Start);

            // The end in the moved data moves with it; an end in the parent after the text moves
            // past the new node.
            if (Tail == text && End > Start)
            {
                (Tail, End) = (reference, End - Start);
            }
            else if (Tail == parent && End > IndexOf(text))
            {
                End++;
            }
        }

        if (node == reference)
        {
            reference = node.NextSibling;
        }

        // A point within the node goes to its place, one after it in its parent moves back.
        if (node.Parent is { } old)
        {
            var index = IndexOf(node);
            (Tail, End) = node.Contains(Tail) ? (old, index) : (Tail, Tail == old && End > index ? End - 1 : End);
            Start -= Head == old && Start > index ? 1 : 0;
            old.RemoveChild(node);
        }

        var count = node is IDocumentFragment ? node.ChildNodes.Length : 1;
        var offset = reference is null ? LengthOf(parent) : IndexOf(reference);
        parent.InsertBefore(node, reference);

        if (IsCollapsed)
        {
            (Tail, End) = (parent, offset + count);
        }
        else if (Tail == parent && End > offset)
        {
            End += count;
        }
    }

    /// <summary>
    /// Moves the contents into the new parent, which takes their place and is then selected. A
    /// node other than Text that lies partly in the range cannot be split.
    /// </summary>
    public void Surround(INode newParent)
    {
        for (var node = Head; !node.Contains(Tail); node = node.Parent!)
        {
            if (node is not IText)
            {
                throw new DomException(DomError.InvalidState);
            }
        }

        for (var node = Tail; !node.Contains(Head); node = node.Parent!)
        {
            if (node is not IText)
            {
                throw new DomException(DomError.InvalidState);
            }
        }

        if (newParent is IDocument or IDocumentType or IDocumentFragment)
        {
            throw new DomException(DomError.InvalidNodeType);
        }

        var fragment = ExtractContent();

        while (newParent.FirstChild is { } child)
        {
            newParent.RemoveChild(child);
        }

        Insert(newParent);
        newParent.AppendChild(fragment);
        Select(newParent);
    }

    /// <inheritdoc />
    public IRange Clone() => new Range(Head, Start, Tail, End);

    /// <inheritdoc />
    public void Detach()
    {
    }

    /// <summary>
    /// Checks if the point lies in the range; a point of another tree does not.
    /// </summary>
    public Boolean Contains(INode node, Int32 offset)
    {
        if (node.GetRoot() != Head.GetRoot())
        {
            return false;
        }

        CheckPoint(node, offset);
        return Compare(node, offset, Head, Start) >= 0 && Compare(node, offset, Tail, End) <= 0;
    }

    /// <inheritdoc />
    public Int16 CompareBoundaryTo(RangeType how, IRange sourceRange)
    {
        var (node, offset, otherNode, otherOffset) = how switch
        {
            RangeType.StartToStart => (Head, Start, sourceRange.Head, sourceRange.Start),
            RangeType.StartToEnd => (Tail, End, sourceRange.Head, sourceRange.Start),
            RangeType.EndToEnd => (Tail, End, sourceRange.Tail, sourceRange.End),
            RangeType.EndToStart => (Head, Start, sourceRange.Tail, sourceRange.End),
            _ => throw new DomException(DomError.NotSupported),
        };

        if (Head.GetRoot() != sourceRange.Head.GetRoot())
        {
            throw new DomException(DomError.WrongDocument);
        }

        return (Int16)Compare(node, offset, otherNode, otherOffset);
    }

    /// <inheritdoc />
    public Int16 CompareTo(INode node, Int32 offset)
    {
        if (node.GetRoot() != Head.GetRoot())
        {
            throw new DomException(DomError.WrongDocument);
        }

        CheckPoint(node, offset);
        return (Int16)(Compare(node, offset, Head, Start) < 0 ? -1 : Compare(node, offset, Tail, End) > 0 ? 1 : 0);
    }

    /// <summary>
    /// Checks if the node lies partly in the range; a node without a parent in the range's tree
    /// always does.
    /// </summary>
    public Boolean Intersects(INode node)
    {
        var parent = node.Parent;

        if (node.GetRoot() != Head.GetRoot())
        {
            return false;
        }
        else if (parent is null)
        {
            return true;
        }

        var offset = IndexOf(node);
        return Compare(parent, offset, Tail, End) < 0 && Compare(parent, offset + 1, Head, Start) > 0;
    }

    /// <summary>
    /// Returns the text of the Text nodes in the range, cut at the boundary points.
    /// </summary>
    public override String ToString()
    {
        if (Head == Tail && Head is IText text)
        {
            return text.Data[Start..End];
        }

        var result = new StringBuilder();

        if (Head is IText head)
        {
            result.Append(head.Data, Start, head.Data.Length - Start);
        }

        foreach (var node in Descendants(CommonAncestor).OfType<IText>())
        {
            if (Compare(node, 0, Head, Start) > 0 && Compare(node, node.Data.Length, Tail, End) < 0)
            {
                result.Append(node.Data);
            }
        }

        if (Tail is IText tail)
        {
            result.Append(tail.Data, 0, End);
        }

        return result.ToString();
    }

    /// <summary>
    /// Moves or copies the contents into a fragment of the start's document: the character data
    /// at the ends is cut, the nodes that lie partly in the range are copied without their
    /// children, which the same steps fill from the part of them in the range. Extracting
    /// collapses the range to where its start was.
    /// </summary>
    private DocumentFragment CopyContent(Boolean extract)
    {
        var (head, start, tail, end) = (Head, Start, Tail, End);
        var fragment = new DocumentFragment((Document)(head.Owner ?? head));

        if (IsCollapsed)
        {
            return fragment;
        }
        else if (head == tail && head is ICharacterData)
        {
            CopyData(fragment, head, start, end - start, extract);

            if (extract)
            {
                Collapse(true);
            }

            return fragment;
        }

        var ancestor = CommonAncestor;
        var first = head.Contains(tail) ? null : ancestor.ChildNodes.First(m => m.Contains(head));
        var last = tail.Contains(head) ? null : ancestor.ChildNodes.First(m => m.Contains(tail));
        var contained = ancestor.ChildNodes.Where(IsContained).ToArray();

        if (contained.Any(m => m is IDocumentType))
        {
            throw new DomException(DomError.HierarchyRequest);
        }

        var (node, offset) = GetCollapsePoint();

        if (first is ICharacterData)
        {
            CopyData(fragment, head, start, LengthOf(head) - start, extract);
        }
        else if (first is not null)
        {
            fragment.AppendChild(first.Clone(false)).AppendChild(new Range(head, start, first, LengthOf(first)).CopyContent(extract));
        }

        foreach (var child in contained)
        {
            fragment.AppendChild(extract ? child : child.Clone(true));
        }

        if (last is ICharacterData)
        {
            CopyData(fragment, tail, 0, end, extract);
        }
        else if (last is not null)
        {
            fragment.AppendChild(last.Clone(false)).AppendChild(new Range(last, 0, tail, end).CopyContent(extract));
        }

        if (extract)
        {
            (Head, Start, Tail, End) = (node, offset, node, offset);
        }

        return fragment;
    }

    /// <summary>
    /// Appends a copy of the character data with the given part of its data, which extracting
    /// removes from the node.
    /// </summary>
    private static void CopyData(DocumentFragment fragment, INode node, Int32 offset, Int32 count, Boolean extract)
    {
        var data = (ICharacterData)node;
        var clone = (ICharacterData)node.Clone(false);
        clone.Data = data.Substring(offset, count);
        fragment.AppendChild(clone);

        if (extract)
        {
            data.Delete(offset, count);
        }
    }

    /// <summary>
    /// Where the range collapses once its contents are gone: at the start, unless the start's
    /// node holds no end, then after the start's ancestor below the common ancestor.
    /// </summary>
    private (INode Node, Int32 Offset) GetCollapsePoint()
    {
        var reference = Head;

        if (reference.Contains(Tail))
        {
            return (Head, Start);
        }

        while (reference.Parent is { } parent && !parent.Contains(Tail))
        {
            reference = parent;
        }

        return (reference.Parent!, IndexOf(reference) + 1);
    }

    /// <summary>
    /// A node of the range's tree lies wholly in the range when both its start and its end do.
    /// </summary>
    private Boolean IsContained(INode node) => Compare(node, 0, Head, Start) > 0 && Compare(node, LengthOf(node), Tail, End) < 0;

    /// <summary>
    /// Tells if the first boundary point is before (-1), at (0) or after (1) the second one, by
    /// the DOM standard's position of boundary points in one tree.
    /// </summary>
    private static Int32 Compare(INode node, Int32 offset, INode otherNode, Int32 otherOffset)
    {
        if (node == otherNode)
        {
            return Math.Sign(offset - otherOffset);
        }
        else if (otherNode.CompareDocumentPosition(node).HasFlag(DocumentPositions.Following))
        {
            return -Compare(otherNode, otherOffset, node, offset);
        }
        else if (node.Contains(otherNode))
        {
            var child = otherNode;

            while (child.Parent != node)
            {
                child = child.Parent!;
            }

            return IndexOf(child) < offset ? 1 : -1;
        }

        return -1;
    }

    /// <summary>
    /// A doctype cannot hold a boundary point, and the offset must lie within the node.
    /// </summary>
    private static void CheckPoint(INode node, Int32 offset)
    {
        if (node is IDocumentType)
        {
            throw new DomException(DomError.InvalidNodeType);
        }
        else if (offset < 0 || offset > LengthOf(node))
        {
            throw new DomException(DomError.IndexSize);
        }
    }

    private static INode ParentOf(INode node) => node.Parent ?? throw new DomException(DomError.InvalidNodeType);

    private static Int32 IndexOf(INode node)
    {
        var index = 0;

        for (var sibling = node.PreviousSibling; sibling is not null; sibling = sibling.PreviousSibling)
        {
            index++;
        }

        return index;
    }

    /// <summary>
    /// The length of a node: none for doctypes and attributes, the characters of character data,
    /// else the number of children.
    /// </summary>
    private static Int32 LengthOf(INode node) => node switch
    {
        IDocumentType or IAttr => 0,
        ICharacterData data => data.Data.Length,
        _ => node.ChildNodes.Length,
    };

    private static IEnumerable<INode> Descendants(INode node)
    {
        for (var child = node.FirstChild; child is not null; child = child.NextSibling)
        {
            yield return child;

            foreach (var descendant in Descendants(child))
            {
                yield return descendant;
            }
        }
    }
}
