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
