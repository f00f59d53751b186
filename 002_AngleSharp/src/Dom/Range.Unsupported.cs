// Stand-ins: the members of Range that change or copy the contents of the tree (splitting text
// nodes, moving and cloning the partly selected ones) are not written in this project; they throw
// NotSupportedException.
namespace AngleSharp.Dom;

using System;

/// <summary>
/// The members of a range that change or copy the contents between its boundary points.
/// </summary>
sealed partial class Range
{
    /// <summary>
    /// Stand-in: removing the contents of a range is not written here.
    /// </summary>
    public void ClearContent() => throw Unsupported("deleteContents");

    /// <summary>
    /// Stand-in: moving the contents of a range into a fragment is not written here.
    /// </summary>
    public IDocumentFragment ExtractContent() => throw Unsupported("extractContents");

    /// <summary>
    /// Stand-in: copying the contents of a range into a fragment is not written here.
    /// </summary>
    public IDocumentFragment CopyContent() => throw Unsupported("cloneContents");

    /// <summary>
    /// Stand-in: inserting at the start of a range, which splits text nodes, is not written here.
    /// </summary>
    public void Insert(INode node) => throw Unsupported("insertNode");

    /// <summary>
    /// Stand-in: surrounding the contents of a range, which extracts them, is not written here.
    /// </summary>
    public void Surround(INode newParent) => throw Unsupported("surroundContents");

    private static NotSupportedException Unsupported(String member) => new("Range." + member + " is not supported in this project.");
}
