namespace AngleSharp.Dom;

using AngleSharp.Attributes;

/// <summary>
/// Decides which nodes a node iterator or tree walker shows.
/// </summary>
/// <param name="node">The node to decide on.</param>
/// <returns>The verdict on the node.</returns>
[DomName("NodeFilter")]
public delegate FilterResult NodeFilter(INode node);
