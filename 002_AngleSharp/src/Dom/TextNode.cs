namespace AngleSharp.Dom;

using System;

/// <summary>
/// A node that holds text.
/// </summary>
public sealed class TextNode : Node, IText
{
    internal TextNode(Document owner, String data)
        : base(owner, NodeType.Text)
    {
        Data = data;
    }

    /// <summary>
    /// Gets the text of the node.
    /// </summary>
    public String Data { get; }

    /// <inheritdoc />
    public override Node Clone(Document owner, Boolean deep) => new TextNode(owner, Data);
}
