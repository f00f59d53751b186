namespace AngleSharp.Dom;

/// <summary>
/// Helpers for walking the tree of nodes.
/// </summary>
public static class NodeExtensions
{
    /// <summary>
    /// Gets the root of the node's tree: the topmost ancestor, or the node itself.
    /// </summary>
    /// <param name="node">The node to start with.</param>
    /// <returns>The root of the tree.</returns>
    public static INode GetRoot(this INode node)
    {
        while (node is Node { Parent: { } parent })
        {
            node = parent;
        }

        return node;
    }
}
