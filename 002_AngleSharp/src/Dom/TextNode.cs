namespace AngleSharp.Dom;

using System;
using System.Text;

/// <summary>
/// A node that holds text.
/// </summary>
public sealed class TextNode : CharacterData, IText
{
    internal TextNode(Document owner, String data)
        : base(owner, NodeType.Text, data)
    {
    }

    /// <summary>
    /// Gets the data of this node and of the text nodes right before and after it.
    /// </summary>
    public String Text
    {
        get
        {
            var parent = Parent;

            if (parent is null)
            {
                return Data;
            }

            var nodes = parent.ChildNodes;
            var start = nodes.Index(this);
            var end = start;

            while (start > 0 && nodes[start - 1] is TextNode)
            {
                start--;
            }

            while (end + 1 < nodes.Length && nodes[end + 1] is TextNode)
            {
                end++;
            }

            var text = new StringBuilder();

            for (var i = start; i <= end; i++)
            {
                text.Append(((TextNode)nodes[i]).Data);
            }

            return text.ToString();
        }
    }

    /// <inheritdoc />
    public IElement? AssignedSlot => FindAssignedSlot();

    /// <summary>
    /// Splits the node at the offset: the data from there on moves into a new text node that
    /// follows this one.
    /// </summary>
    /// <param name="offset">The offset to split at.</param>
    /// <returns>The new text node.</returns>
    public IText Split(Int32 offset)
    {
        if (offset < 0 || offset > Length)
        {
            throw new DomException(DomError.IndexSize);
        }

        var node = new TextNode(Owner!, Data.Substring(offset));
        Parent?.InsertBefore(node, NextSibling);
        Delete(offset, Length - offset);
        return node;
    }

    /// <inheritdoc />
    public override Node Clone(Document owner, Boolean deep) => new TextNode(owner, Data);
}
