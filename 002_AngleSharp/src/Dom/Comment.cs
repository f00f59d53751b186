namespace AngleSharp.Dom;

using System;

/// <summary>
/// A comment node.
/// </summary>
public sealed class Comment : CharacterData, IComment
{
    /// <summary>
    /// Creates a new comment.
    /// </summary>
    /// <param name="owner">The owner document.</param>
    /// <param name="data">The text of the comment.</param>
    public Comment(Document owner, String data)
        : base(owner, NodeType.Comment, data)
    {
    }

    /// <inheritdoc />
    public override Node Clone(Document owner, Boolean deep) => new Comment(owner, Data);
}
